/*
 * Runs the menu's opening camera move. The camera starts at startPosition and slides forward along
 * z, turning about y while it crosses the band near z = 0. Once z passes 0 it climbs in x and y
 * until it is at or past (-16, 3), where it is snapped into place and the menu widgets hidden by
 * UImenu.Awake are shown. It needs a scene object named "UImenu" that carries a UImenu component.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour
{
    private UImenu uiMenu;

    private Vector3 startPosition = new Vector3(-20.0f, 2.0f, -35.0f);

    // position initiale caméra: -20.0f, 2.0f, -35.0f

    private Vector3 finalPosition = new Vector3(-9.0f, 3.0f, 0.0f);
    private float travelling;

    void Awake()
    {
        uiMenu = GameObject.Find("UImenu").GetComponent<UImenu>();
    }

    void Start()
    {
        transform.position = startPosition;
        // Units per second. At a 0.02 s fixed step the camera moves 0.1 units per step, so the 35
        // units from z = -35 to z = 0 take about 7 seconds.
        travelling = 5.0f;
    }

    void FixedUpdate()
    {
        if (transform.position.z < 0)
        {
            transform.position += new Vector3(0, 0, travelling * Time.fixedDeltaTime);

            if (transform.position.z >= -10.0f && transform.position.z <= 2.0f)
            {
                // Turns at travelling * 9 = 45 degrees per second. Because this branch only runs
                // while z < 0, the band is really -10 to 0. At 5 units per second that takes 2
                // seconds, so the total turn is about 90 degrees.
                transform.Rotate(0, travelling * 9.0f * Time.fixedDeltaTime, 0);
            }
        }

        if (transform.position.z > 0)
        {
            transform.position += new Vector3(travelling * Time.fixedDeltaTime, travelling * Time.fixedDeltaTime, 0);

            // From (-20, 2) both x and y grow by the same amount each step. y reaches 3 after 1
            // unit, but x needs 4 units to reach -16, so y is near 6 when this test first passes.
            if (transform.position.x >= -16.0f && transform.position.y >= 3.0f)
            {
                // Setting z back to exactly 0 makes both the z < 0 and z > 0 tests false on later
                // steps. The camera then stops and the widgets are activated only once.
                transform.position = new Vector3(-16.0f, 3.0f, 0.0f);
                uiMenu.gameTitle.gameObject.SetActive(true);
                uiMenu.buttonEasy.gameObject.SetActive(true);
                uiMenu.buttonMedium.gameObject.SetActive(true);
                uiMenu.buttonDifficult.gameObject.SetActive(true);
                uiMenu.buttonOpenLangues.gameObject.SetActive(true);
                uiMenu.buttonQuit.gameObject.SetActive(true);
                uiMenu.buttonOpenMusicOptions.gameObject.SetActive(true);
                uiMenu.buttonOpenCredits.gameObject.SetActive(true);
                uiMenu.musicSlider.gameObject.SetActive(true);
            }
        }
    }
}
