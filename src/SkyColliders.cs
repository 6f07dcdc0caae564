/*
 * Each frame copies GameManager.singleton.target; when that object collides with this collider,
 * GameManager is asked to destroy it.
 */
using UnityEngine;

public class SkyColliders : MonoBehaviour
{
    private GameObject target;

    void Update()
    {
        target = GameManager.singleton.target;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == target)
        {
            GameManager.singleton.DestroyBall(target);
        }
    }
}
