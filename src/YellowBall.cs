/*
 * Places the ball at (0, 0.4, 10) on Awake and launches it along -x at 15 units per second through
 * its Rigidbody; FixedUpdate writes only to direction.
 */
using UnityEngine;

public class YellowBall : MonoBehaviour
{
    private Rigidbody rb;

    private Vector3 direction;
    private float speed;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        direction = new Vector3(0f, 0.4f, 10.0f);
        transform.position = direction;
    }

    void Start()
    {
        speed = 15.0f;
        rb.velocity = Vector3.left * speed;
    }

    void FixedUpdate()
    {
        direction.x = transform.position.x * speed;
    }
}
