/*
 * Controls the main menu. Awake hides the title, buttons, slider and all three panels;
 * CameraAnimation shows them again after its intro. Start plays the SeaAndBirds clip at half
 * volume and restores a zero time scale to 1. The level handlers set a static difficulty flag and
 * load "MainGame". The other handlers open and close the language, music and credits panels,
 * switch the ambient clip from the dropdown, and store the music choice and volume in PlayerPrefs.
 * The level and panel handlers play a click through the same AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UImenu : MonoBehaviour
{
    public TextMeshProUGUI gameTitle;

    public Button buttonEasy;
    public Button buttonMedium;
    public Button buttonDifficult;

    public Button buttonQuit;

    public Button buttonOpenLangues;

    public Button buttonOpenMusicOptions;
    public Button buttonCloseMusicOptions;

    public Button buttonOpenCredits;
    public Button buttonCloseCredits;

    public Slider musicSlider;

    /// <summary>
    /// Static fields are not reset when a scene loads, so the flag set by a level button can still
    /// be read after LoadScene. Awake clears all three each time the menu starts.
    /// </summary>
    public static bool buttonEasyEnabled;
    public static bool buttonMediumEnabled;
    public static bool buttonDifficultEnabled;

    [SerializeField] private GameObject panelLangues;
    [SerializeField] private GameObject panelMusicsOptions;
    [SerializeField] private GameObject panelCredits;


    private AudioSource ambientMusics;

    [SerializeField] private TMP_Dropdown DropDownmusic;
    [SerializeField] private AudioClip jump;
    [SerializeField] private AudioClip bernadette;
    [SerializeField] private AudioClip airTone;
    [SerializeField] private AudioClip SeaAndBirds;

    [SerializeField] private AudioClip buttonsClicked;

    /// <summary>
    /// The values saved under the "music" key for dropdown entries 0 to 3. Because they are public,
    /// the inspector can change them.
    /// </summary>
    public int music0 = 0;
    public int music1 = 1;
    public int music2 = 2;
    public int music3 = 3;

    void Awake()
    {
        //wizz title / wizz bouton / slider son
        gameTitle.gameObject.SetActive(false);
        buttonEasy.gameObject.SetActive(false);
        buttonMedium.gameObject.SetActive(false);
        buttonDifficult.gameObject.SetActive(false);
        buttonQuit.gameObject.SetActive(false);
        musicSlider.gameObject.SetActive(false);

        // wizz bouton langues
        buttonOpenLangues.gameObject.SetActive(false);

        // wizz bouton options de musiques/Fermer options musiques
        buttonOpenMusicOptions.gameObject.SetActive(false);
        // CameraAnimation does not reveal this button; only OpenPanelMusicOptions shows it.
        buttonCloseMusicOptions.gameObject.SetActive(false);

        //  wizz bouton Crédits
        buttonOpenCredits.gameObject.SetActive(false);


        //ouvrir ou fermer les options de langues,musiques et Crédits
        panelLangues.gameObject.SetActive(false);
        panelMusicsOptions.gameObject.SetActive(false);
        panelCredits.gameObject.SetActive(false);


        //SelectLevel
        buttonEasyEnabled = false;
        buttonMediumEnabled = false;
        buttonDifficultEnabled = false;
    }

    void Start()
    {
        // pour choisir le fond sonore
        ambientMusics = GetComponent<AudioSource>();
        ambientMusics.clip = SeaAndBirds; //car le dernier enregistré
        ambientMusics.Play();
        // values sliders
        ambientMusics.volume = 0.5f;
        // The slider starts at 0.5 to match the volume set just above.
        musicSlider.value = ambientMusics.volume;

        if (Time.timeScale == 0.0f) // Si on est sur Game Over alors le temps est à 0, ce qui empêche les boutons de fonctionner.
        {
            Time.timeScale = 1.0f; // On inverse le processus pour en fonction d'oû on est DE RETOUR sur le menu le jeux tourne normalement.
        }
    }

    public void PlayEasy() // start le niveau 1 UIMENU
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        buttonEasyEnabled = true;
        // Only the chosen level's button stays active before the scene changes.
        buttonMedium.gameObject.SetActive(false);
        buttonDifficult.gameObject.SetActive(false);
        // The scene is loaded by name, so "MainGame" must be in the build's scene list.
        SceneManager.LoadScene("MainGame");
    }

    public void PlayMedium() // start le niveau 2 UIMENU
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        buttonMediumEnabled = true;
        buttonEasy.gameObject.SetActive(false);
        buttonDifficult.gameObject.SetActive(false);
        SceneManager.LoadScene("MainGame");
    }

    public void PlayDifficult() // start le niveau 3 UIMENU
    {
        ambientMusics.PlayOneShot(buttonsClicked);
        buttonDifficultEnabled = true;
        buttonEasy.gameObject.SetActive(false);
        buttonMedium.gameObject.SetActive(false);
        SceneManager.LoadScene("MainGame");
    }

    //----------------------------------//

    public void SetMusic()
    {
        // The dropdown index selects both the clip and the stored value. For example, index 2
        // plays airTone and saves music2, which is 2 by default. Any index outside 0 to 3 matches
        // no case and changes nothing.
        switch (DropDownmusic.value)
        {
            case 0:
                ambientMusics.clip = jump;
                ambientMusics.Play();
                PlayerPrefs.SetInt("music", music0);
                break;

            case 1:
                ambientMusics.clip = bernadette;
                ambientMusics.Play();
                PlayerPrefs.SetInt("music", music1);
                break;

            case 2:
                ambientMusics.clip = airTone;
                ambientMusics.Play();
                PlayerPrefs.SetInt("music", music2);
                break;

            case 3:
                ambientMusics.clip = SeaAndBirds;
                ambientMusics.Play();
                PlayerPrefs.SetInt("music", music3);
                break;
        }
    }

    public void SliderMusic()
    {
        // Applied live and saved under "volumeMusic" on every slider change.
        ambientMusics.volume = musicSlider.value;
        PlayerPrefs.SetFloat("volumeMusic", musicSlider.value);
    }

    //----------------------------------//

    public void OpenPanelLangues()
    {
        // Unlike the music and credits panels, opening this panel activates no separate close
        // button.
        panelLangues.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    public void ClosePanelLangues()
    {
        panelLangues.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    //----------------------------------//

    public void OpenPanelMusicOptions()
    {
        panelMusicsOptions.gameObject.SetActive(true);
        buttonCloseMusicOptions.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    public void ClosePanelMusicOptions()
    {
        panelMusicsOptions.gameObject.SetActive(false);
        buttonCloseMusicOptions.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    //----------------------------------//

    public void OpenPanelCredits()
    {
        panelCredits.gameObject.SetActive(true);
        buttonCloseCredits.gameObject.SetActive(true);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    public void ClosePanelCredits()
    {
        panelCredits.gameObject.SetActive(false);
        buttonCloseCredits.gameObject.SetActive(false);
        ambientMusics.PlayOneShot(buttonsClicked);
    }

    public void QuitGame()
    {
        // Application.Quit does nothing when running in the Editor.
        Application.Quit();
    }
}
