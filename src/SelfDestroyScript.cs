/*
 * Removes its GameObject three seconds after the component starts.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SelfDestroyScript : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 3f);
    }

}
