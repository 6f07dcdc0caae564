/*
 * Moves the ball. Awake picks a speed from the difficulty flags on UImenu. Start waits two seconds
 * and then launches the ball along -z. Each collision with the object named Player or IA sends it
 * back toward the other side, and the sideways part of the new direction depends on where on that
 * paddle it struck.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class Ball : MonoBehaviour
{
    Rigidbody rb;
    [HideInInspector] public float speed;
    [HideInInspector] public float startSpeed;
    public Vector3 direction;
    
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // The three checks are independent, so if more than one flag is set the last one wins (24
        // over 21 over 18). With none set, speed stays 0 and every velocity this class assigns is
        // zero.
        if (UImenu.buttonEasyEnabled)
        {
            speed = 18f;
        }
        if (UImenu.buttonMediumEnabled)
        {
            speed = 21f;
        }
        if (UImenu.buttonDifficultEnabled)
        {
            speed = 24f;
        }
    }

    void Start()
    {
        StartCoroutine(InitializeDirection());
    }

    /// <summary>
    /// Returns the ball's offset from the paddle centre as a fraction of the paddle width, roughly
    /// -0.5 to 0.5 across its face. For example, ball x 1, paddle x 0 and width 4 give 0.25.
    /// </summary>
    float HittingPointOnPaddle(Vector3 ballPosition, Vector3 paddlePosition, float paddleWidth)
    {
        return (ballPosition.x - paddlePosition.x) / paddleWidth;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Player")
        {
            var point = HittingPointOnPaddle(transform.position, collision.transform.position,
                     collision.collider.bounds.size.x);
            
            // Normalizing keeps the speed fixed and changes only the angle. Point 0.25 gives
            // (0.25,0,1)/1.03, about (0.24,0,0.97).
            direction = new Vector3(point,0f, 1f).normalized;
            rb.velocity = direction * speed;
        }

        if (collision.gameObject.name == "IA")
        {
            var point = HittingPointOnPaddle(transform.position, collision.transform.position,
                     collision.collider.bounds.size.x);

            direction = new Vector3(point, 0f, -1f).normalized;
            rb.velocity = direction * speed;
        }
    }
    IEnumerator InitializeDirection()
    {
        yield return new WaitForSeconds(2f);
        rb.velocity = Vector3.back * speed;
    }
}
