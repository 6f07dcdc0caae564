/*
 * Keeps the camera's x a fixed distance from the assigned PlayerController, measured once in
 * Awake, while its y and z stay put.
 */
using UnityEngine;

public class MainCamPlayer : MonoBehaviour
{
    public PlayerController target;
    float offset;

    void Awake()
    {
        offset = transform.position.x - target.transform.position.x;
    }

    void Update()
    {
        Vector3 temp = transform.position;
        temp.x = (target.transform.position.x + offset);
        transform.position = temp;

    }
}
