/*
 * Treats entry of the current GameManager target into this trigger as a goal for the player. It
 * plays a clip, moves a point from the IA's ShowPoints to the Player's, reports to UIscores and
 * slows time to 0.7. It also spawns a hit effect and a rising goal text from Resources, which
 * coroutines remove later. target is re-read from GameManager.singleton every frame, so a replaced
 * ball is still recognized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAGoalZoneCheck : MonoBehaviour
{
    float fadeSpeed = 0.01f;
    float moveSpeed = 0.2f;
    ShowPoints playerPoints;
    ShowPoints iAPoints;
    UIscores uIMainGame;
    GameObject target;
    public GameObject hitEffect;
    public GameObject goalText;
    float showDuration;
    AudioSource audioSource;
    [SerializeField] AudioClip goalingPlayer;

    void Awake()
    {
        playerPoints = GameObject.Find("Player").GetComponent<ShowPoints>();
        iAPoints = GameObject.Find("IA").GetComponent<ShowPoints>();
        uIMainGame = GameObject.Find("UImainGame").GetComponent<UIscores>();
    }

    void Start()
    {
        target = GameManager.singleton.target;
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        target = GameManager.singleton.target;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == target)
        {              
            // The ball goes 0.8 s later, not at once. WaitForSeconds counts scaled time, so if the
            // 0.7 time scale set below holds, this is about 1.14 real seconds.
            StartCoroutine(DestroyBall());
            audioSource.PlayOneShot(goalingPlayer);
            AddPointsToPlayer();
            Vector3 hitPoint = other.gameObject.GetComponent<Collider>().ClosestPointOnBounds(transform.position);
            Time.timeScale = 0.7f;
            showDuration = 1f; 
            hitEffect = Instantiate(Resources.Load("HitEffect") as GameObject, hitPoint,Quaternion.identity);
            goalText = Instantiate(Resources.Load("Goal") as GameObject, hitPoint,Quaternion.identity);
            StartCoroutine(DestroyHitEffect(hitEffect));
            StartCoroutine(FlyingText(goalText));
        }
    }
    public void AddPointsToPlayer()
    {
        iAPoints.MalusPoint();
        playerPoints.BonusPoint();
        uIMainGame.PlayerWin();
    }
    IEnumerator FlyingText(GameObject go)
    {
        // showDuration starts at 1 and drops 0.01 per step. That gives about 100 steps of
        // fadeSpeed each, rising 0.2 per step, about 20 units in all. showDuration is a field, so
        // a goal during the flight resets it and extends an earlier text too.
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
        yield return new WaitForSeconds(0.8f);
        Destroy(target);
        target = null;
    }
}
