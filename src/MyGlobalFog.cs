/*
 * Applies full-screen height and distance fog as an image effect on the rendered image. Update
 * keeps looking for a helper object named GlobalFogObject. Each frame, DrawFog turns the main
 * camera's clip planes, field of view and aspect into four far-plane corner rays and loads them
 * with the fog settings into a material built from fogShader. It then blits the image through the
 * shader pass chosen by fogMode, or copies it unchanged when fog is off.
 */
using System;
using UnityEngine;

public class MyGlobalFog : MonoBehaviour
{
    public enum FogMode
    {
        AbsoluteYAndDistance = 0,
        AbsoluteY = 1,
        Distance = 2,
        RelativeYAndDistance = 3
    }

    public bool bEnableFog = true;
    /// <summary>
    /// Defaults only; DrawFog overwrites all four from the camera before using them.
    /// </summary>
    private float CAMERA_NEAR = 0.5f;
    private float CAMERA_FAR = 50f;
    private float CAMERA_FOV = 60f;
    private float CAMERA_ASPECT_RATIO = 1.333333f;
    public MyGlobalFog.FogMode fogMode;
    public float startDistance = 200f;
    public float globalDensity = 1f;
    public float height;
    public float heightScale = 100f;
    public Color globalFogColor = Color.grey;
    public Shader fogShader = null;
    private Material fogMaterial = null;
    private GameObject myTmpObj;
    private Camera myCamera;

    private void Start()
    {
        
    }

    /// <summary>
    /// ImageEffectOpaque makes Unity run this after opaque geometry and before transparent objects.
    /// </summary>
    [ImageEffectOpaque]
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        DrawFog(source, destination);
    }

    public void Update()
    {       
        if (myTmpObj == null)
        {
            // Searched again each frame until an active object with that name exists; after that
            // the reference is kept.
            myTmpObj = GameObject.Find("GlobalFogObject");
        }
    }

    private void DrawFog(RenderTexture source, RenderTexture destination)
    {
        if (myCamera == null)
        {
            myCamera = Camera.main;
        }
        // With no main camera this returns without writing to destination.
        if (myCamera == null)
        {
            return;
        }
        if (myTmpObj != null)
        {
            Vector3 position = myTmpObj.transform.position;
            position.Set(myCamera.transform.position.x, myCamera.transform.position.y, myCamera.transform.position.z);
            // Turns the helper to the camera's yaw only, so its up stays world up and its right
            // stays horizontal. The corner rays below then use those axes.
            myTmpObj.transform.eulerAngles = new Vector3(0f, myCamera.transform.eulerAngles.y, 0f);
        }
        if (!bEnableFog)
        {
            Graphics.Blit(source, destination);
            return;
        }
        if (fogMaterial == null)
        {
            fogMaterial = new Material(fogShader);
        }
        CAMERA_NEAR = myCamera.nearClipPlane;
        CAMERA_FAR = myCamera.farClipPlane;
        CAMERA_FOV = myCamera.fieldOfView;
        CAMERA_ASPECT_RATIO = myCamera.aspect;

        Matrix4x4 frustumCorners = Matrix4x4.identity;
        // Half the vertical FOV. Mathf.Deg2Rad converts degrees to radians, so with a 60 degree
        // FOV, tan(30°) is about 0.577.
        float halfFov = CAMERA_FOV * 0.5f;
        // toRight and toTop are half the near-plane width and height. Near 0.5, FOV 60 and aspect
        // 1.333 give a top of about 0.289 and a right of about 0.385.
        Vector3 toRight = myCamera.transform.right * CAMERA_NEAR * Mathf.Tan(halfFov * Mathf.Deg2Rad) * CAMERA_ASPECT_RATIO;
        Vector3 toTop = myCamera.transform.up * CAMERA_NEAR * Mathf.Tan(halfFov * Mathf.Deg2Rad);
        if (myTmpObj != null)
        {
            toRight = myTmpObj.transform.right * CAMERA_NEAR * Mathf.Tan(halfFov * Mathf.Deg2Rad) * CAMERA_ASPECT_RATIO;
            toTop = myTmpObj.transform.up * CAMERA_NEAR * Mathf.Tan(halfFov * Mathf.Deg2Rad);
        }
        Vector3 topLeft = myCamera.transform.forward * CAMERA_NEAR - toRight + toTop;
        // Scales the near-plane corner out to the far plane. With the numbers above the corner is
        // about 0.694 away, so cornerDistance is 0.694 x 50 / 0.5, about 69.4, and the same length
        // is used for all four corners.
        float cornerDistance = topLeft.magnitude * CAMERA_FAR / CAMERA_NEAR;
        topLeft.Normalize();
        topLeft *= cornerDistance;
        Vector3 topRight = myCamera.transform.forward * CAMERA_NEAR + toRight + toTop;
        topRight.Normalize();
        topRight *= cornerDistance;
        Vector3 bottomRight = myCamera.transform.forward * CAMERA_NEAR + toRight - toTop;
        bottomRight.Normalize();
        bottomRight *= cornerDistance;
        Vector3 bottomLeft = myCamera.transform.forward * CAMERA_NEAR - toRight - toTop;
        bottomLeft.Normalize();
        bottomLeft *= cornerDistance;
        frustumCorners.SetRow(0, topLeft);
        frustumCorners.SetRow(1, topRight);
        frustumCorners.SetRow(2, bottomRight);
        frustumCorners.SetRow(3, bottomLeft);

        fogMaterial.SetMatrix("_FrustumCornersWS", frustumCorners);

        fogMaterial.SetVector("_CameraWS", myCamera.transform.position);
        // With a startDistance of 200 and a cornerDistance of 69.4 this sends 0.005 and about
        // -130.6. A startDistance or heightScale of zero gives an infinite float reciprocal, not
        // an exception.
        fogMaterial.SetVector("_StartDistance", new Vector4(1f / startDistance, cornerDistance - startDistance));
        fogMaterial.SetVector("_Y", new Vector4(height, 1f / heightScale));
        // Scales density by 0.01 before the shader gets it, so the default 1 becomes 0.01.
        fogMaterial.SetFloat("_GlobalDensity", globalDensity * 0.01f);
        fogMaterial.SetColor("_FogColor", globalFogColor);

        // The enum value selects the pass, 0 for AbsoluteYAndDistance through 3 for
        // RelativeYAndDistance, so reordering the enum changes which pass runs.
        CustomGraphicsBlit(source, destination, fogMaterial, (int)fogMode);
    }

    private static void CustomGraphicsBlit(RenderTexture source, RenderTexture dest, Material fxMaterial, int passNr)
    {
        Graphics.Blit(source, dest, fxMaterial, passNr);
    }
}
