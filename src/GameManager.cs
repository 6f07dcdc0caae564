/*
 * Runs the main game scene. It spawns the ball chosen in the menu, hands it to the IA paddle as
 * its target, and derives the IA speed from the ball's speed. It also drives the in-game panels,
 * freezing time while pause or options is open. It keeps the played and won counts for each
 * difficulty in PlayerPrefs and shows them in text fields after each change. Other scripts reach
 * it through the static singleton, and music choice and volume are restored from PlayerPrefs, then
 * changed through the options dropdown and slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    /*
    * 0 = jump.mp3
    * 1 = Bernadette.mp3
    * 2 = Air_tone.mp3
    * 3 = Sea_and_birds.mp3
    */
    public static GameManager singleton;
    IA iA;
    UIscores uIMainGame;
    PlayerGoalZoneCheck playerGoalZoneCheck;

    /// <summary>
    /// Each holds the instance made by its spawn method. IArandomReaction tests them with Unity's
    /// object check, which turns false once that ball is destroyed.
    /// </summary>
    GameObject ballEasy, ballMedium, ballDifficult;

    public bool ballEasyOnStage; //Utilisée par la balle pour lever la game easy
    public bool ballMediumOnStage; //Utilisée par la balle pour lever la game medium
    public bool ballDifficultOnStage; //Utilisée par la balle pour lever la game difficulte
    /// <summary>
    /// The ball spawned most recently. If several menu flags are set, Awake spawns in easy, medium,
    /// difficult order, so the last one spawned becomes the target.
    /// </summary>
    public GameObject target;
    Rigidbody targetRigidBody;
    /// <summary>
    /// Copied from the spawned ball's Ball.speed. IA.Start reads it as its starting speed, and
    /// IArandomReaction resets the IA speed from it before any division.
    /// </summary>
    public float targetSpeed;

    [SerializeField]
    GameObject panelOptions;
    [SerializeField]
    TMP_Dropdown DropDownmusic;
    [SerializeField]
    GameObject panelPause;
    [SerializeField]
    GameObject panelAlertBeforeBackToMenu;
    [SerializeField]
    GameObject panelScoresBackUp;

    [SerializeField]
    TextMeshProUGUI gamesEasyPlayedIntegerText;
    [SerializeField]
    TextMeshProUGUI gamesEasyWonIntegerText;
    [SerializeField]
    TextMeshProUGUI gamesMediumPlayedIntegerText;
    [SerializeField]
    TextMeshProUGUI gamesMediumWonIntegerText;
    [SerializeField]
    TextMeshProUGUI gamesDifficultPlayedIntegerText;
    [SerializeField]
    TextMeshProUGUI gamesDifficultWonIntegerText;

    [HideInInspector]
    public int gamesEasyPlayed;
    [HideInInspector]
    public int easyWon;
    [HideInInspector]
    public int gamesMediumPlayed;
    [HideInInspector]
    public int mediumWon;
    [HideInInspector]
    public int gamesDifficultPlayed;
    [HideInInspector]
    public int difficultWon;

    [SerializeField]
    GameObject panelAlertBeforeEraseScoreLine;

    private AudioSource ambientMusics = null;
    public Slider musicSlider;
    [SerializeField]
    AudioClip jump;
    [SerializeField]
    AudioClip bernadette;
    [SerializeField]
    AudioClip airTone;
    [SerializeField]
    AudioClip SeaAndBirds;

    [SerializeField]
    AudioClip buttonsClicked;
    public int music0 = 0;
    public int music1 = 1;
    public int music2 = 2;
    public int music3 = 3;

    public int playerPrefMusic; //pour la persistante de la sélection de la musique

    public Button buttonPause;
    public Button buttonBackToGame;
    public Button buttonOpenOptions;
    public Button buttonCloseOptions;
    public Button buttonBackToMenu;

    /// <summary>
    /// Set to 1, 2 or 3 by OpenAlertBeforeEraseScoreLine and read by GetLineToErase. Any other
    /// value erases nothing.
    /// </summary>
    public int buttoEraseScoreChoice;
    /// <summary>
    /// Keeps the first instance as singleton and destroys the game object of any later one. It then
    /// caches scene components by object name, so objects named IA, UImainGame and PlayerGoalZone
    /// must exist. Finally it spawns a ball for each UImenu flag that is set. Doing this in Awake
    /// makes target and targetSpeed ready before any Start, such as IA's, reads them.
    /// </summary>
    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }
        else
        {
            if (singleton != this)
            {
                Destroy(gameObject);
            }
        }
        iA = GameObject.Find("IA").GetComponent<IA>();
        uIMainGame = GameObject.Find("UImainGame").GetComponent<UIscores>();
        playerGoalZoneCheck = GameObject.Find("PlayerGoalZone").GetComponent<PlayerGoalZoneCheck>();

        //Pour les autres balle cliquer dans le menu prinicpal faire apparaître ici la balle choisit selon l'option cliqué dans le menu principal
        if (UImenu.buttonEasyEnabled)
        {
            SpawnBallEasy();
        }
        if (UImenu.buttonMediumEnabled)
        {
            SpawnBallMedium();
        }
        if (UImenu.buttonDifficultEnabled)
        {
            SpawnBallDifficult();
        }
        playerPrefMusic = PlayerPrefs.GetInt("music");// pour persistance vers le bon son de musique
    }
    /// <summary>
    /// Hides every overlay panel, then loads the six counters, where a missing key reads as 0, and
    /// writes them into their texts.
    /// </summary>
    void Start()
    {
        panelOptions.gameObject.SetActive(false);
        panelPause.gameObject.SetActive(false);
        panelScoresBackUp.gameObject.SetActive(false);
        panelAlertBeforeBackToMenu.gameObject.SetActive(false);
        panelAlertBeforeEraseScoreLine.gameObject.SetActive(false);

        gamesEasyPlayed = PlayerPrefs.GetInt("gamesEasyPlayed");
        gamesMediumPlayed = PlayerPrefs.GetInt("gamesMediumPlayed");
        gamesDifficultPlayed = PlayerPrefs.GetInt("gamesDifficultPlayed");
        easyWon = PlayerPrefs.GetInt("easyWon");
        mediumWon = PlayerPrefs.GetInt("mediumWon");
        difficultWon = PlayerPrefs.GetInt("difficultWon");

        //On affiche tous les PlayerPrefs suite a leur sauvegarde
        //On affiche tous les playerprefs pour les trois badges de chaque partis gagné
        gamesEasyPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesEasyPlayed").ToString());
        gamesEasyWonIntegerText.SetText(PlayerPrefs.GetInt("easyWon").ToString());
        gamesMediumPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesMediumPlayed").ToString());
        gamesMediumWonIntegerText.SetText(PlayerPrefs.GetInt("mediumWon").ToString());
        gamesDifficultPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesDifficultPlayed").ToString());
        gamesDifficultWonIntegerText.SetText(PlayerPrefs.GetInt("difficultWon").ToString());

        // Must be fetched before SetMusicFromMenu, which sets this source's volume and clip.
        ambientMusics = GetComponent<AudioSource>();
        SetMusicFromMenu();

    }

    /// <summary>
    /// Marks the easy game as running, clears both camera flags of the goal zone check, and creates
    /// the BallEasy prefab from Resources at height 0.4. The ball becomes the target here and in
    /// the IA, and its Ball.speed becomes targetSpeed. Both cups are hidden for the new round. The
    /// medium and difficult variants repeat these steps with their own prefab and flag, and the
    /// difficult ball starts at 0.3.
    /// </summary>
    public void SpawnBallEasy()
    {
        ballEasyOnStage = true;
        playerGoalZoneCheck.leftCamOk = false;
        playerGoalZoneCheck.rightCamOk = false;
        ballEasy = Instantiate(Resources.Load("BallEasy") as GameObject);
        ballEasy.transform.localPosition = new Vector3(0, 0.4f, 0);
        target = ballEasy.gameObject;
        iA.target = target;
        targetSpeed = ballEasy.GetComponent<Ball>().speed;
        targetRigidBody = target.GetComponent<Rigidbody>();

        uIMainGame.cupIA.gameObject.SetActive(false);
        uIMainGame.cupPlayer.gameObject.SetActive(false);
    }
    public void SpawnBallMedium()
    {
        ballMediumOnStage = true;
        playerGoalZoneCheck.leftCamOk = false;
        playerGoalZoneCheck.rightCamOk = false;
        ballMedium = Instantiate(Resources.Load("BallMedium") as GameObject);
        ballMedium.transform.localPosition = new Vector3(0, 0.4f, 0);
        target = ballMedium.gameObject;
        iA.target = target;
        targetSpeed = ballMedium.GetComponent<Ball>().speed;
        targetRigidBody = target.GetComponent<Rigidbody>();

        uIMainGame.cupIA.gameObject.SetActive(false);
        uIMainGame.cupPlayer.gameObject.SetActive(false);
    }
    public void SpawnBallDifficult()
    {
        ballDifficultOnStage = true;
        playerGoalZoneCheck.leftCamOk = false;
        playerGoalZoneCheck.rightCamOk = false;
        ballDifficult = Instantiate(Resources.Load("BallDifficult") as GameObject);
        ballDifficult.transform.localPosition = new Vector3(0, 0.3f, 0);
        target = ballDifficult.gameObject;
        iA.target = target;
        targetSpeed = ballDifficult.GetComponent<Ball>().speed;
        targetRigidBody = target.GetComponent<Rigidbody>();

        uIMainGame.cupIA.gameObject.SetActive(false);
        uIMainGame.cupPlayer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the IA speed to the ball speed, then may slow it by a roll in 0 to 4. A roll above 3
    /// divides by 3.5 on easy, or by 3 on medium and difficult. A roll strictly between 2 and 3
    /// divides by 2.5 on easy and medium, or by 2 on difficult. Any other roll, including exactly 2
    /// or 3, keeps full speed. Example: targetSpeed 10 with a roll of 3.4 on easy gives 10 / 3.5 ≈
    /// 2.86.
    /// </summary>
    public void IArandomReaction()
    {
        iA.speed = targetSpeed;
        float randomChangeSpeed = Random.Range(0f, 4f);

        // If more than one ball object still exists, each matching block divides again, so the
        // slowdowns stack.
        if (ballEasy)
        {
            if(randomChangeSpeed > 3)
            {
                iA.speed = iA.speed / 3.5f;
            }
            else if (randomChangeSpeed > 2 && randomChangeSpeed < 3)
            {
                iA.speed = iA.speed / 2.5f;
            }
            else { iA.speed = iA.speed / 1f; }
        }

        if (ballMedium)
        {
            if (randomChangeSpeed > 3)
            {
                iA.speed = iA.speed / 3.0f;
            }
            else if (randomChangeSpeed > 2 && randomChangeSpeed < 3)
            {
                iA.speed = iA.speed / 2.5f;
            }
            else { iA.speed = iA.speed / 1f; }
        }

        if (ballDifficult)
        {
            if (randomChangeSpeed > 3)
            {
                iA.speed = iA.speed / 3f;
            }
            else if (randomChangeSpeed > 2 && randomChangeSpeed < 3)
            {
                iA.speed = iA.speed / 2f;
            }
            else { iA.speed = iA.speed / 1f; }
        }
    }

    /// <summary>
    /// While the options or pause panel is shown, timeScale 0 halts FixedUpdate and scaled waits,
    /// such as the floating point texts. Otherwise the game runs at normal speed.
    /// </summary>
    void Update()
    {
        if (panelOptions.gameObject.activeInHierarchy || panelPause.gameObject.activeInHierarchy)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame. Target and the on-stage flags are not changed
    /// here.
    /// </summary>
    public void DestroyBall(GameObject go)
    {
        Destroy(go.gameObject);
    }

    /// <summary>
    /// Restores the saved volume and music index into the slider and dropdown, then plays the clip
    /// matching playerPrefMusic. A missing volume key reads as 0, so the music starts silent. A
    /// stored index outside 0 to 3 starts no clip.
    /// </summary>
    public void SetMusicFromMenu()
    {
        musicSlider.value = PlayerPrefs.GetFloat("volumeMusic");
        DropDownmusic.value = PlayerPrefs.GetInt("music");
        ambientMusics.volume = musicSlider.value;

        if (playerPrefMusic == 0)
        {
            ambientMusics.clip = jump;
            ambientMusics.Play();
        }
        if (playerPrefMusic == 1)
        {
            ambientMusics.clip = bernadette;
            ambientMusics.Play();
        }
        if (playerPrefMusic == 2)
        {
            ambientMusics.clip = airTone;
            ambientMusics.Play();
        }
        if (playerPrefMusic == 3)
        {
            ambientMusics.clip = SeaAndBirds;
            ambientMusics.Play();
        }
    }
    /// <summary>
    /// Plays the clip for the current dropdown index. The default case leaves the current clip
    /// untouched for any index outside 0 to 3. The choice is not saved to PlayerPrefs here.
    /// </summary>
    public void SetMusic()
    {
        switch (DropDownmusic.value)
        {
            default:
                break;
            case 0:
                ambientMusics.clip = jump;
                ambientMusics.Play();
                break;
            case 1:
                ambientMusics.clip = bernadette;
                ambientMusics.Play();
                break;
            case 2:
                ambientMusics.clip = airTone;
                ambientMusics.Play();
                break;
            case 3:
                ambientMusics.clip = SeaAndBirds;
                ambientMusics.Play();
                break;
        }
    }
    /// <summary>
    /// Applies the slider value directly as volume, which an AudioSource takes as 0 to 1. Nothing
    /// is saved here.
    /// </summary>
    public void SliderMusic()
    {
        ambientMusics.volume = musicSlider.value;
    }
    /// <summary>
    /// The click plays through the music source, so its loudness follows the music volume. Showing
    /// the pause panel makes Update set timeScale to 0. The pause and options buttons are hidden so
    /// the other panel can't be opened on top.
    /// </summary>
    public void Pause()
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        panelPause.gameObject.SetActive(true);
        buttonPause.gameObject.SetActive(false);
        buttonOpenOptions.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reverses Pause. Update restores timeScale 1 once this panel is hidden, provided the options
    /// panel is also closed.
    /// </summary>
    public void BackToGame()
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        panelPause.gameObject.SetActive(false);
        buttonPause.gameObject.SetActive(true);
        buttonOpenOptions.gameObject.SetActive(true);
    }
    /// <summary>
    /// Also hides the music slider and both point sliders of the score UI. ClosePanelOptions turns
    /// the same objects back on, so the two lists must stay in step.
    /// </summary>
    public void OpenPanelOptions()
    {
        panelOptions.gameObject.SetActive(true);
        buttonOpenOptions.gameObject.SetActive(false);
        buttonPause.gameObject.SetActive(false);

        musicSlider.gameObject.SetActive(false);
        uIMainGame.iASliderPoints.gameObject.SetActive(false);
        uIMainGame.playerSliderPoints.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }
    public void ClosePanelOptions()
    {
        panelOptions.gameObject.SetActive(false);
        buttonOpenOptions.gameObject.SetActive(true);
        buttonPause.gameObject.SetActive(true);

        musicSlider.gameObject.SetActive(true);
        uIMainGame.iASliderPoints.gameObject.SetActive(true);
        uIMainGame.playerSliderPoints.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }
    /// <summary>
    /// Only shows or hides the confirmation panel. The scene change itself happens in BackToMenu.
    /// </summary>
    public void OpenAlertBeforeBackToMenu()
    {
        panelAlertBeforeBackToMenu.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }
    public void CloseAlertBeforeBackToMenu()
    {
        panelAlertBeforeBackToMenu.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    public void OpenPanelScoresBackUp()
    {
        panelScoresBackUp.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }
    public void ClosePanelScoresBackUp()
    {
        panelScoresBackUp.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }
    /// <summary>
    /// Adds one played game for each difficulty whose UImenu flag is set, saves it, and shows the
    /// value read back from PlayerPrefs. Example: with 4 easy games saved and easy selected, both
    /// the field and the text become 5.
    /// </summary>
    public void AddGamesPlayed()
    {
        if (UImenu.buttonEasyEnabled)
        {
            gamesEasyPlayed++;
            PlayerPrefs.SetInt("gamesEasyPlayed", gamesEasyPlayed);
            gamesEasyPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesEasyPlayed").ToString());
        }
        if (UImenu.buttonMediumEnabled)
        {
            gamesMediumPlayed++;
            PlayerPrefs.SetInt("gamesMediumPlayed", gamesMediumPlayed);
            gamesMediumPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesMediumPlayed").ToString());
        }
        if (UImenu.buttonDifficultEnabled)
        {
            gamesDifficultPlayed++;
            PlayerPrefs.SetInt("gamesDifficultPlayed", gamesDifficultPlayed);
            gamesDifficultPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesDifficultPlayed").ToString());
        }
    }
    /// <summary>
    /// Same pattern as AddGamesPlayed, applied to the won counters: one more win for each selected
    /// difficulty, saved and shown.
    /// </summary>
    public void AddPoint()
    {
        if (UImenu.buttonEasyEnabled)
        {
            easyWon++;
            PlayerPrefs.SetInt("easyWon", easyWon);
            gamesEasyWonIntegerText.SetText(PlayerPrefs.GetInt("easyWon").ToString());
        }
        if (UImenu.buttonMediumEnabled)
        {
            mediumWon++;
            PlayerPrefs.SetInt("mediumWon", mediumWon);
            gamesMediumWonIntegerText.SetText(PlayerPrefs.GetInt("mediumWon").ToString());
        }
        if (UImenu.buttonDifficultEnabled)
        {
            difficultWon++;
            PlayerPrefs.SetInt("difficultWon", difficultWon);
            gamesDifficultWonIntegerText.SetText(PlayerPrefs.GetInt("difficultWon").ToString());
        }
    }

    /// <summary>
    /// Remembers which score line the button means before showing the confirmation. GetLineToErase
    /// reads 1 as easy, 2 as medium and 3 as difficult.
    /// </summary>
    public void OpenAlertBeforeEraseScoreLine(int button)
    { 
        buttoEraseScoreChoice = button; 
        ambientMusics.PlayOneShot(buttonsClicked);
        panelAlertBeforeEraseScoreLine.gameObject.SetActive(true);
    }
    public void CloseAlertBeforeEraseScoreLine()
    { 
        ambientMusics.PlayOneShot(buttonsClicked);
        panelAlertBeforeEraseScoreLine.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs the reset for the remembered line. Any other value does nothing and leaves the alert
    /// open.
    /// </summary>
    public void GetLineToErase()
    {
        if (buttoEraseScoreChoice == 1) { ResetScoreEasy(); }
        else if (buttoEraseScoreChoice == 2) { ResetScoreMedium(); }
        else if (buttoEraseScoreChoice == 3) { ResetScoreDifficult(); }
    }
    /// <summary>
    /// Zeroes both the field and the saved key for easy played and won, refreshes the two texts and
    /// closes the alert. The medium and difficult versions do the same with their own keys.
    /// </summary>
    public void ResetScoreEasy()
    {
        gamesEasyPlayed = 0;
        easyWon = 0;
        PlayerPrefs.SetInt("gamesEasyPlayed", 0);
        gamesEasyPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesEasyPlayed").ToString());
        PlayerPrefs.SetInt("easyWon", 0);
        gamesEasyWonIntegerText.SetText(PlayerPrefs.GetInt("easyWon").ToString());
        ambientMusics.PlayOneShot(buttonsClicked);

        panelAlertBeforeEraseScoreLine.gameObject.SetActive(false);
    }
    public void ResetScoreMedium()
    {
        gamesMediumPlayed = 0;
        mediumWon = 0;
        PlayerPrefs.SetInt("gamesMediumPlayed", 0);
        gamesMediumPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesMediumPlayed").ToString());

        PlayerPrefs.SetInt("mediumWon", 0);
        gamesMediumWonIntegerText.SetText(PlayerPrefs.GetInt("mediumWon").ToString());
        ambientMusics.PlayOneShot(buttonsClicked);

        panelAlertBeforeEraseScoreLine.gameObject.SetActive(false);
    }
    public void ResetScoreDifficult()
    {
        gamesDifficultPlayed = 0;
        difficultWon = 0;
        PlayerPrefs.SetInt("gamesDifficultPlayed", 0);
        gamesDifficultPlayedIntegerText.SetText(PlayerPrefs.GetInt("gamesDifficultPlayed").ToString());

        PlayerPrefs.SetInt("difficultWon", 0);
        gamesDifficultWonIntegerText.SetText(PlayerPrefs.GetInt("difficultWon").ToString());
        ambientMusics.PlayOneShot(buttonsClicked);

        panelAlertBeforeEraseScoreLine.gameObject.SetActive(false);
    }
    /// <summary>
    /// Loads the scene by the name Menu, so a scene with that name must be in the build.
    /// </summary>
    public void BackToMenu()
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        SceneManager.LoadScene("Menu");
    }
}
