/*
 * Keeps a match score as two opposing sliders and drives the win and loss feedback. Each point
 * adds 0.1 to one slider and subtracts 0.1 from the other. When either slider reaches 1,
 * GameManager records the game, a text prefab and star particles are loaded from Resources, a cup
 * is shown, both sliders return to 0.5, and a random crowd clip plays. After each point a
 * coroutine waits, then asks GameManager for a new ball of whichever difficulty is on stage, if no
 * target exists. The clip arrays are built in Start, so the sound methods need Start to have run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------//

public class UIscores : MonoBehaviour
{
    // fill bar to score
    public Slider iASliderPoints;
    public Slider playerSliderPoints;

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private GameObject iA;

    // text you win, you loose
    private GameObject youWin;
    private GameObject youLoose;

    //particules after you win or you loosse
    private GameObject starsIA;
    private GameObject starsPlayer;

    public GameObject cupIA;
    public GameObject cupPlayer;

    /// <summary>
    /// Used only for the loss text; the win text appears at the player's position instead.
    /// </summary>
    private Vector3 positionTextPlayerWinOrLoose;
    /// <summary>
    /// Shared by every running FlyingText. YouWin and YouLoose reset it to 1, and each running
    /// coroutine decrements it, so two texts alive at once shorten each other.
    /// </summary>
    private float showDuration;

    /// <summary>
    /// fadeSpeed is the wait in seconds between FlyingText steps. moveSpeed is how far the text
    /// rises per step.
    /// </summary>
    float fadeSpeed = 0.01f;
    float moveSpeed = 0.3f;

    float resetSliders = 0.5f;

    /// <summary>
    /// Set when the IA wins a match, and cleared when a reset coroutine spawns the next ball.
    /// </summary>
    public bool iASliderCompleted;

    private AudioSource audioSource;

    [SerializeField]
    private AudioClip croudOuch1;

    [SerializeField]
    private AudioClip croudOuch2;

    [SerializeField]
    private AudioClip croudOuch3;

    [SerializeField]
    private AudioClip croudOuch4;

    [SerializeField]
    private AudioClip applause1;

    [SerializeField]
    private AudioClip applause2;

    [SerializeField]
    private AudioClip encourage1;

    [SerializeField]
    private AudioClip encourage2;

    [SerializeField]
    private AudioClip encourage3;

    private AudioClip[] inCaseOfDefeat;
    private AudioClip[] applause;
    private AudioClip[] encourage;

    private int randomInt;
    private AudioClip chosenCrouwdOuch;
    private AudioClip chosenApplause;
    private AudioClip chosenEncourage;


    //------------------------------------------------------//

    void Start()
    {
        positionTextPlayerWinOrLoose = new Vector3(0.0f, 0.5f, -15.0f);

        // sound
        audioSource = GetComponent<AudioSource>();

        // Built from the inspector clips. Random.Range with ints excludes the upper bound, so any
        // entry can be picked with equal chance.
        inCaseOfDefeat = new AudioClip[]
        {
            croudOuch1,
            croudOuch2,
            croudOuch3,
            croudOuch4
        };

        applause = new AudioClip[]
        {
            applause1,
            applause2
        };

        encourage = new AudioClip[]
        {
            encourage1,
            encourage2,
            encourage3,
        };
    }


    //------------------------------------------------------//


    public void IAwin()
    {
        // From 0.5, five IA points in a row bring this slider to 1.0 and end the match.
        iASliderPoints.value += 0.1f;
        playerSliderPoints.value -= 0.1f;


        if (iASliderPoints.value >= 1.0f)
        {
            iASliderCompleted = true;
            GameManager.singleton.AddGamesPlayed();
            YouLoose();
            cupIA.gameObject.SetActive(true);
            iASliderPoints.value = resetSliders;
            playerSliderPoints.value = resetSliders;
            // Waits 6 s instead of the 3 s used after a single point, which matches the 6 s
            // lifetime of the star particles.
            StartCoroutine(LongResetBall());
            crouwdOuch();
        }
        else
        {
            StartCoroutine(ShortResetBall());
            crouwdOuch();
        }
    }

    public void PlayerWin()
    {
        iASliderPoints.value -= 0.1f;
        playerSliderPoints.value += 0.1f;
        // Unlike IAwin, the short reset and Encourage run even when the match is won. A won match
        // therefore plays applause and an encouragement together and respawns after 3 s.
        if (playerSliderPoints.value >= 1.0f)
        {
            GameManager.singleton.AddGamesPlayed();
            // Only a player match win adds a point; both match outcomes count a game played.
            GameManager.singleton.AddPoint();
            YouWin();
            cupPlayer.gameObject.SetActive(true);
            iASliderPoints.value = resetSliders;
            playerSliderPoints.value = resetSliders;
            Applause();
        }

        StartCoroutine(ShortResetBall());
        Encourage();
    }

    //------------------------------------------------------//

    public void YouWin() // text positiv
    {
        showDuration = 1.0f;
        // Resources.Load needs prefabs with these exact names inside a Resources folder.
        youWin = Instantiate(Resources.Load("YouWin") as GameObject, player.transform.position, Quaternion.identity);
        starsPlayer = Instantiate(Resources.Load("StarsPlayer") as GameObject, player.transform.position, Quaternion.identity);
        StartCoroutine(FlyingText(youWin));
        StartCoroutine(DestroyStars(starsPlayer));
    }

    public void YouLoose() // text negativ
    {
        showDuration = 1.0f;
        youLoose = Instantiate(Resources.Load("YouLoose") as GameObject, positionTextPlayerWinOrLoose, Quaternion.identity);
        starsIA = Instantiate(Resources.Load("StarsIA") as GameObject, iA.transform.position, Quaternion.identity);
        StartCoroutine(FlyingText(youLoose));
        StartCoroutine(DestroyStars(starsIA));
    }

    private IEnumerator FlyingText(GameObject go)
    {
        // After a 2 s pause, each step subtracts 0.01 from showDuration and raises the object by
        // 0.3 units. Starting from 1.0 that is about 100 steps, or about 30 units of rise. Each
        // WaitForSeconds lasts at least one frame, so the loop takes longer than 1 s.
        yield return new WaitForSeconds(2.0f);
        while (showDuration >= 0)
        {
            showDuration -= 0.01f;
            yield return new WaitForSeconds(fadeSpeed);
            go.transform.Translate(Vector3.up * moveSpeed);
        }
        Destroy(go.gameObject);
    }

    private IEnumerator DestroyStars(GameObject stars)
    {
        yield return new WaitForSeconds(6.0f);
        Destroy(stars.gameObject);
    }

    //------------------------------------------------------//


    public IEnumerator ShortResetBall()
    {
        yield return new WaitForSeconds(3.0f);

        // The three checks are independent, but each one needs target to be null. A ball is
        // spawned only when GameManager reports no current target.
        if (GameManager.singleton.ballEasyOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallEasy();
            iASliderCompleted = false;
        }

        if (GameManager.singleton.ballMediumOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallMedium();
            iASliderCompleted = false;
        }

        if (GameManager.singleton.ballDifficultOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallDifficult();
            iASliderCompleted = false;
        }
    }

    public IEnumerator LongResetBall()
    {
        yield return new WaitForSeconds(6.0f);

        if (GameManager.singleton.ballEasyOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallEasy();
            iASliderCompleted = false;
        }

        if (GameManager.singleton.ballMediumOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallMedium();
            iASliderCompleted = false;
        }

        if (GameManager.singleton.ballDifficultOnStage && GameManager.singleton.target == null)
        {
            GameManager.singleton.SpawnBallDifficult();
            iASliderCompleted = false;
        }
    }


    public void crouwdOuch()
    {
        // foules c'est partie !
        randomInt = Random.Range(0, inCaseOfDefeat.Length);
        // randomInt is a shared field, so each sound method overwrites the value the last one
        // picked.
        chosenCrouwdOuch = inCaseOfDefeat[randomInt];
        audioSource.PlayOneShot(chosenCrouwdOuch);
    }

    public void Applause()
    {
        // applaudissements
        randomInt = Random.Range(0, applause.Length);
        chosenApplause = applause[randomInt];
        audioSource.PlayOneShot(chosenApplause);
    }

    public void Encourage()
    {
        // atta boys!
        randomInt = Random.Range(0, encourage.Length);
        chosenEncourage = encourage[randomInt];
        audioSource.PlayOneShot(chosenEncourage);
    }
}
