/*
 * Moves the player paddle by mouse drag. While the left button is held, each physics step turns
 * the horizontal mouse movement since the previous step into x velocity, and Update clamps x to
 * the same bounds as the IA. Any collision rerolls the IA speed through GameManager, and only the
 * target ball plays the hit sound.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    float speed =5f;
    IA iA;

    GameObject eastWall, westWall;
    public GameObject target;

    float leftBoundDistance = -12.8f;
    float rightBoundDistance = 12.0f;

    Rigidbody rb;
    Vector2 lastMousePosition;

    ShowPoints showPoints;

    private AudioSource audioSource;
    [SerializeField]
    AudioClip ballTaping;
    private void Awake()
    {
        eastWall = GameObject.Find("EastWall");
        westWall = GameObject.Find("EastWall");
        rb = GetComponent<Rigidbody>();
        iA = GameObject.Find("IA").GetComponent<IA>();
        showPoints = GetComponent<ShowPoints>();
    }
    void Start()
    {
        showPoints = GetComponent<ShowPoints>();
        audioSource = GetComponent<AudioSource>();

        target = GameManager.singleton.target;
    }

    private void FixedUpdate()
    {
        Vector2 diffForce = Vector2.zero;

        if (Input.GetMouseButton(0))
        {
            Vector2 currentMousePosition = Input.mousePosition; 

            // Zero marks a fresh press, so the first held step gives no movement instead of a jump
            // from an old position.
            if (lastMousePosition == Vector2.zero)
            {
                lastMousePosition = currentMousePosition;
            }

            diffForce = currentMousePosition - lastMousePosition;
            lastMousePosition = currentMousePosition;

            // Example: a 4 pixel move in one step gives an x velocity of 20, and holding still
            // gives 0. Releasing the button leaves the velocity as it was.
            rb.velocity = new Vector3(diffForce.x, 0, 0) * speed;
        }
        else
        {
            lastMousePosition = Vector2.zero;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        GameManager.singleton.IArandomReaction();
        if(collision.gameObject == target)
        {
            audioSource.PlayOneShot(ballTaping);
        }
    }

    void Update()
    {
        // Refreshed every frame because GameManager replaces target whenever it spawns a ball.
        target = GameManager.singleton.target;

        Vector3 position = transform.position;

        if (transform.position.x < leftBoundDistance)
            position.x = leftBoundDistance;
        else if (transform.position.x > rightBoundDistance)
            position.x = rightBoundDistance;

        transform.position = position;
    }
}
