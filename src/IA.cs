/*
 * Moves the computer paddle along x toward the ball in target at speed units per second. It clamps
 * the paddle between -12.8 and 12.0 every frame and plays a hit sound when the target touches it.
 */
using UnityEngine;

public class IA : MonoBehaviour
{
    public float speed = 0;

    public GameObject target;

    Vector3 startPosition = new Vector3(0, 0.5f, 14.4f);
    ShowPoints showPoints;

    float leftBoundDistance = -12.8f;
    float rightBoundDistance = 12.0f;
    private AudioSource audioSource;
    [SerializeField]
    AudioClip ballTaping;
    void Start()
    {
        transform.position = startPosition;
        // Relies on GameManager.Awake having already spawned a ball. IArandomReaction overwrites
        // this speed later.
        speed = GameManager.singleton.targetSpeed;
        showPoints = GetComponent<ShowPoints>();
        audioSource = GetComponent<AudioSource>();
        
    }
   
    private void FixedUpdate()
    {
        if(target != null)
        { 
            if (target.transform.position.x > transform.position.x)
            {
                // Moves a full step even when the gap is smaller, so it can pass the ball's x by
                // up to one step. Example: speed 10 with a 0.02 s physics step moves 0.2.
                transform.position += new Vector3(speed * Time.fixedDeltaTime, 0, 0);
            }
            if (target.transform.position.x < transform.position.x)
            {
                transform.position += new Vector3(-speed * Time.fixedDeltaTime, 0, 0);
            }
        }
        
    }

    void Update()
    {
        Vector3 position = transform.position;

        if (transform.position.x < leftBoundDistance)
            position.x = leftBoundDistance;
        else if (transform.position.x > rightBoundDistance)
            position.x = rightBoundDistance;

        transform.position = position;
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject == target)
        {
            audioSource.PlayOneShot(ballTaping);
        }

    }
}
