/*
 * Spawns a floating bonus or malus text from Resources, lifts it in a coroutine, then destroys it.
 * The malus text appears 3 units back on z from this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowPoints : MonoBehaviour
{
    private float showDuration;
    private GameObject bonusPointText;
    private GameObject malusPointText;

    private float fadeSpeed = 0.01f;
    private float moveSpeed = 0.1f;

    public void BonusPoint()
    {
        showDuration = 1f;
        bonusPointText = Instantiate(Resources.Load("Bonus") as GameObject, transform.position, Quaternion.identity);
        StartCoroutine(FlyingText(bonusPointText));
    }
    public void MalusPoint()
    {
        showDuration = 1f;
        malusPointText = Instantiate(Resources.Load("Malus") as GameObject, new Vector3(transform.position.x, transform.position.y, transform.position.z - 3), Quaternion.identity);
        StartCoroutine(FlyingText(malusPointText));
    }


    /// <summary>
    /// Each step takes 0.01 from the 1 second budget, waits 0.01 s of scaled time and rises 0.1, so
    /// about 100 steps lift the text about 10 units. Each wait lasts at least one frame, and
    /// timeScale 0 holds the text in place.
    /// </summary>
    IEnumerator FlyingText(GameObject go)
    {
        float duration = showDuration;
        while (duration >= 0)
        {
            duration -= 0.01f;
            yield return new WaitForSeconds(fadeSpeed);
            go.transform.Translate(Vector3.up * moveSpeed);
        }
        Destroy(go.gameObject);
    }
}
