/*
 * Handles goals against the player. When the current GameManager target enters this trigger, it
 * plays a clip, moves a point from Player to IA, reports IAwin to UIscores and slows time to 0.7.
 * It then spawns a hit effect and OHNO text and removes the ball after 0.5 s. It also sets
 * leftCamOk or rightCamOk from the side of the hit point, and CamerasManager reads those flags
 * each frame to switch to a player camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGoalZoneCheck : MonoBehaviour
{
    float fadeSpeed = 0.01f;
    float moveSpeed = 0.1f;
    ShowPoints playerPoints;
    ShowPoints iAPoints;
    UIscores uIMainGame;
    [SerializeField] GameObject mainCamera;
    [SerializeField] GameObject leftCameraPlayer;
    [SerializeField] GameObject rightCameraPlayer;
    [SerializeField] GameObject rightCameraArbitre;
    Collider boxCollider;        
    float offsetWithBall;
    Vector3 leftCameraPlayerInitialPosition;
    Vector3 rightCameraPlayerInitialPosition;
    Vector3 moveBack;
    public bool leftCamOk;
    public bool rightCamOk;
    GameObject target;
    GameObject hitEffect;
    public GameObject goalText;
    float showDuration;
    AudioSource audioSource;
    [SerializeField] AudioClip goalingIA;

    void Awake()
    {            
        boxCollider = GetComponent<BoxCollider>();
        playerPoints = GameObject.Find("Player").GetComponent<ShowPoints>();
        iAPoints = GameObject.Find("IA").GetComponent<ShowPoints>();
        uIMainGame = GameObject.Find("UImainGame").GetComponent<UIscores>();
        mainCamera.gameObject.SetActive(true);
        leftCameraPlayerInitialPosition = leftCameraPlayer.transform.position;
        rightCameraPlayerInitialPosition = rightCameraPlayer.transform.position;
    }

    void Start()
    {
        target = GameManager.singleton.target;
        leftCameraPlayer.gameObject.SetActive(false);
        rightCameraPlayer.gameObject.SetActive(false);
        // Switching these off here, after mainCamera was switched on in Awake, leaves the main
        // camera as the only one of the four active at the outset.
        rightCameraArbitre.gameObject.SetActive(false);
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        target = GameManager.singleton.target;
    }
   
    void CameraView(ContactPoint contact)
    {
        if (contact.point.x < 0)
        {
            leftCamOk = true;
        }
        else if (contact.point.x >= 0)
        {
            rightCamOk = true;
        }
    }
    /// <summary>
    /// Splits at x = 0: a hit point at x -0.3 sets leftCamOk, and one at 0 or more sets rightCamOk.
    /// Neither flag is cleared here.
    /// </summary>
    void CameraViewOnContactPoint(Vector3 contactPoint)
    {
        if (contactPoint.x < 0)
        {
            leftCamOk = true;
        }
        else if (contactPoint.x >= 0)
        {
            rightCamOk = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == target)
        {
            StartCoroutine(DestroyBall());
            audioSource.PlayOneShot(goalingIA);
            AddPointsToIA();
            Vector3 hitPoint = other.gameObject.GetComponent<Collider>().ClosestPointOnBounds(transform.position);
            Time.timeScale = 0.7f;
            // The point is the ball's bounds point nearest this zone's centre, so the camera side
            // follows where along x the ball crossed.
            CameraViewOnContactPoint(hitPoint);
            showDuration = 1f;
            hitEffect = Instantiate(Resources.Load("HitEffect") as GameObject, hitPoint,Quaternion.identity);
            goalText = Instantiate(Resources.Load("OHNO") as GameObject, hitPoint, Quaternion.identity);
            StartCoroutine(DestroyHitEffect(hitEffect));
            StartCoroutine(FlyingText(goalText));
        }
    }
    public void AddPointsToIA()
    {
        iAPoints.BonusPoint();
        playerPoints.MalusPoint();
        uIMainGame.IAwin();
    }

    /// <summary>
    /// Rises 0.1 per step, half the player-side speed, over about 100 steps of 0.01 s scaled time.
    /// </summary>
    IEnumerator FlyingText(GameObject go)
    {
        while (showDuration >= 0)
        {
            showDuration -= 0.01f;
            yield return new WaitForSeconds(fadeSpeed);
            go.transform.Translate(Vector3.up * moveSpeed);
        }
        Destroy(go.gameObject);
    }
    IEnumerator DestroyHitEffect(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(go.gameObject);
    }
    IEnumerator DestroyBall()
    {
        // Waits 0.5 s of scaled time, about 0.71 real seconds at the 0.7 scale set on entry.
        yield return new WaitForSeconds(0.5f);
        Destroy(target);
        // This clears only the field; Update reloads target from GameManager.singleton on the next
        // frame.
        target = null;
    }
}
