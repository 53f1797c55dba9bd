/*
 * Keeps the target inside the box from min to max every frame by clamping its position. When a
 * camera is set, getting within warningRange of any face turns on a grayscale effect. Getting
 * within deadEndRange switches to sepia. Staying in that dead zone for respawnDelay seconds sends
 * "Respawn" to the target and lifts the clamping until the zone is entered again.
 */
using UnityEngine;

public class PlayerTerrainBounds : MonoBehaviour
{
    public Transform target;

    public Vector3 min = new Vector3(0.0f, -200.0f, 0.0f);
    public Vector3 max = new Vector3(1500.0f, 1000.0f, 1500.0f);
    /// <summary>
    /// Both ranges are measured inward from each face, and the dead-end test only runs once the
    /// warning test passes, so deadEndRange needs to be the smaller one.
    /// </summary>
    public float deadEndRange = 100.0f;
    public float warningRange = 200.0f;
    public float respawnDelay = 5.0f;

    private bool lastDeadZoneEnter;
    private float deadZoneEnterTime;

    public Transform cameraObject;
    private GrayscaleEffect grayScaleEffect;
    private SepiaToneEffect sepiaEffect;
    private bool restricPosition = true;


    void Start()
    {
    }

    Vector3 tmpPos = new Vector3();
    void Update()
    {
        if (target == null) return;

        tmpPos.Set(target.position.x, target.position.y, target.position.z);
        CharacterController charController = target.gameObject.GetComponent<CharacterController>();
        FlyingDinoController flyingController = target.gameObject.GetComponent<FlyingDinoController>();

        bool lastWarningEnter = false;
        bool lastDeadEndEnter = false;

        if (cameraObject != null)
        {
            if (grayScaleEffect == null)
            {
                grayScaleEffect = (GrayscaleEffect)cameraObject.gameObject.GetComponent(typeof(GrayscaleEffect));
            }

            if (sepiaEffect == null)
            {
                sepiaEffect = (SepiaToneEffect)cameraObject.gameObject.GetComponent(typeof(SepiaToneEffect));
            }

            // With max.x 1500, x = 1350 passes 1350 > 1300 and warns, but is not above 1400, so it
            // is not a dead end.
            lastWarningEnter = tmpPos.x < min.x + warningRange ||
                                    tmpPos.x > max.x - warningRange ||
                                    tmpPos.y < min.y + warningRange ||
                                    tmpPos.y > max.y - warningRange ||
                                    tmpPos.z < min.z + warningRange ||
                                    tmpPos.z > max.z - warningRange;

            if (lastWarningEnter)
            {
                lastDeadEndEnter = tmpPos.x < min.x + deadEndRange ||
                                        tmpPos.x > max.x - deadEndRange ||
                                        tmpPos.y < min.y + deadEndRange ||
                                        tmpPos.y > max.y - deadEndRange ||
                                        tmpPos.z < min.z + deadEndRange ||
                                        tmpPos.z > max.z - deadEndRange;
                // When sepia exists, the warning flag is cleared so that only sepia shows in the
                // dead zone.
                if (lastDeadEndEnter && sepiaEffect != null)
                {
                    lastWarningEnter = false;
                    lastDeadEndEnter = true;
                }
            }

            // The entry time is stored only when the target crosses into the dead zone; leaving it
            // cancels the countdown.
            if (lastDeadZoneEnter != lastDeadEndEnter)
            {
                lastDeadZoneEnter = lastDeadEndEnter;
                if (lastDeadEndEnter)
                {
                    deadZoneEnterTime = Time.time;
                    restricPosition = true;
                }
            }

            // Entered at t = 12 with a 5 s delay, the respawn fires on the first frame after t =
            // 17; if the target is still in the zone next frame, the timer and clamping start
            // again.
            if (lastDeadZoneEnter && deadZoneEnterTime + respawnDelay < Time.time)
            {
                target.gameObject.SendMessage("Respawn");
                lastDeadZoneEnter = false;
                restricPosition = false;
            }
        }

        tmpPos.x = Mathf.Clamp(tmpPos.x, min.x, max.x);
        tmpPos.y = Mathf.Clamp(tmpPos.y, min.y, max.y);
        tmpPos.z = Mathf.Clamp(tmpPos.z, min.z, max.z);

        // Clamping starts out enabled and is off only between a respawn and the next entry into
        // the dead zone.
        if (tmpPos != target.position && restricPosition)
            target.position = new Vector3(tmpPos.x, tmpPos.y, tmpPos.z);

        // Without cameraObject both flags stay false, so any effects found earlier are switched
        // off.
        if (grayScaleEffect != null)
            grayScaleEffect.enabled = lastWarningEnter;

        if (sepiaEffect != null)
            sepiaEffect.enabled = lastDeadEndEnter;
    }

}
