/*
 * Each LateUpdate places the Main Camera at this object's position plus CamOffset, smoothing x and
 * z against last frame's camera position, and aims it at the object plus LookatOffset.
 */
using UnityEngine;

public class PlatformCamera : MonoBehaviour
{
    //Matching the camera and player

    public Transform cameraTransform;
     public Vector3 CamOffset;
    private Vector3 campos,PrevCampos,Lookat,LookatOffset;
    public enum CameraModes :int{NORMAL,DELAY,CATCHUP};
    void Start()
    {
        campos = gameObject.transform.position;
        cameraTransform = GameObject.Find("Main Camera").transform;

        // These assignments replace any CamOffset set in the inspector.
        CamOffset.x          = 33.1f ;
        CamOffset.y          = 17.76f ;
        CamOffset.z          = 12.9f ;

        LookatOffset.x      = 10.0f;
        LookatOffset.y      = 0.0f;
        LookatOffset.z      = 10.0f;


        campos = transform.position;
        campos += CamOffset;
        // PrevCampos starts at the offset position, so the first frame's smoothing begins there.
        PrevCampos = campos;

    }

    // Update is called once per frame
    public float vel = 0.2f;
    void LateUpdate()
    {
        campos = transform.position;
        Lookat = transform.position;
        Lookat += LookatOffset;
        campos += CamOffset;
        // Both SmoothDamp calls share vel as their velocity state, and y follows the object
        // directly.
        campos.x = Mathf.SmoothDamp(PrevCampos.x, campos.x, ref vel,0.1f*Time.deltaTime);
    
        campos.z = Mathf.SmoothDamp(PrevCampos.z, campos.z, ref vel,0.5f*Time.deltaTime);
        PrevCampos = campos;
        cameraTransform.position = campos;
        cameraTransform.LookAt(Lookat);
    }
    Vector3 GetNewPOs()
    {
        return campos;
    }
    public void ChaangeCameraMode(CameraModes emode)
    {
    }
}
