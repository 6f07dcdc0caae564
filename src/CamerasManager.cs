/*
 * Chooses which of four cameras is active, every frame. While UIscores.iASliderCompleted is false,
 * it follows PlayerGoalZoneCheck's leftCamOk and rightCamOk flags: it shows the matching player
 * camera, or falls back to the main camera, and each time it parks the referee camera at its start
 * position. Once that flag is true, only the referee camera is active and it travels along +z.
 * Both referenced components are found by object name in Awake, so those objects must exist in the
 * scene by then.
 */
using UnityEngine;

public class CamerasManager : MonoBehaviour
{
    [SerializeField] GameObject mainCamera;
    [SerializeField] GameObject leftCameraPlayer;
    [SerializeField] GameObject rightCameraPlayer;
    [SerializeField] GameObject cameraArbitre;
    UIscores uIMainGame;
    PlayerGoalZoneCheck playerGoalZoneCheck;
    GameObject target;
    float beginTravellingSlowly;
    float travellingFaster;
    Vector3 startPositionCamArbitre;
    
    void Awake()
    {
        uIMainGame = GameObject.Find("UImainGame").GetComponent<UIscores>();
        playerGoalZoneCheck = GameObject.Find("PlayerGoalZone").GetComponent<PlayerGoalZoneCheck>();
        mainCamera.gameObject.SetActive(true);
        leftCameraPlayer.gameObject.SetActive(false);
        rightCameraPlayer.gameObject.SetActive(false);
        cameraArbitre.gameObject.SetActive(false);
        // This is captured before any travelling, so each non-referee branch can put the referee
        // camera back where the scene placed it.
        startPositionCamArbitre = cameraArbitre.transform.position;
        beginTravellingSlowly = 2f;
        travellingFaster = 6f;
    }
    void Update()
    {
        if (!uIMainGame.iASliderCompleted)
        {
            // leftCamOk is tested first, so if both flags are set the left view wins. Neither
            // player branch switches off the other player camera.
            if (playerGoalZoneCheck.leftCamOk)
            {
                mainCamera.gameObject.SetActive(false);
                leftCameraPlayer.gameObject.SetActive(true);
                cameraArbitre.gameObject.SetActive(false);
                cameraArbitre.transform.position = startPositionCamArbitre;
            }
            else if (playerGoalZoneCheck.rightCamOk )
            {
                mainCamera.gameObject.SetActive(false);
                rightCameraPlayer.gameObject.SetActive(true);
                cameraArbitre.gameObject.SetActive(false);
                cameraArbitre.transform.position = startPositionCamArbitre;
            }
            else
            {
                mainCamera.gameObject.SetActive(true );
                leftCameraPlayer.gameObject.SetActive(false );
                rightCameraPlayer.gameObject.SetActive(false );
                cameraArbitre.gameObject.SetActive(false );
                cameraArbitre.transform.position = startPositionCamArbitre;
            } 
        }
        else
        {
            mainCamera.gameObject.SetActive(false );
            leftCameraPlayer.gameObject.SetActive(false );
            rightCameraPlayer.gameObject.SetActive(false );
            cameraArbitre.gameObject.SetActive(true );
            CameraArbitreTravelling();
        }
    }
    /// <summary>
    /// Moves the referee camera along +z at 2 units a second until z reaches -20, then at 6.
    /// </summary>
    void CameraArbitreTravelling()
    {
        // The two ifs run one after the other, so in the frame where the slow step carries z past
        // -20 the fast step is applied as well. For example, z -20.01 with deltaTime 0.02 moves
        // 0.04 to -19.97, then 0.12 more to -19.85.
        if (cameraArbitre.transform.position.z < -20f)
        {
            cameraArbitre.transform.position += new Vector3(0, 0, beginTravellingSlowly * Time.deltaTime);
        }
        if (cameraArbitre.transform.position.z >= -20f)
        {
            cameraArbitre.transform.position += new Vector3(0, 0, travellingFaster * Time.deltaTime);
        }
    }
}
