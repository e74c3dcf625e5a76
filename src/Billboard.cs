/*
 * Keeps an object facing the main camera and rescales it each frame so it holds roughly the same
 * on-screen size at any distance, fetching Camera.main again whenever it is missing.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    Camera cam;
    public float size = 1;
    // Use this for initialization
    void Start()
    {
        cam = Camera.main; 
    }

    void LateUpdate()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        transform.LookAt(cam.transform,cam.transform.up);
        transform.localScale = Vector3.one * (CalculateGizmoScale(transform.position) * size);

        Vector3 localE = transform.localRotation.eulerAngles;
        transform.localRotation = Quaternion.Euler(localE);
    }
    //Вычисляет скейл гизмоса для использования в LateUpdate()
    float CalculateGizmoScale(Vector3 pos)
    {
        // Depth along the camera's view axis, not straight-line distance; e.g. a 1920x1080 view
        // (diagonal ≈2203) at 60° FOV gives unitSize ≈3816, so depth 10 yields ≈0.26 before size
        // is applied.
        float distanceFromCamera = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
        float width = cam.pixelWidth;
        float height = cam.pixelHeight;
        float screenRatio = Mathf.Sqrt(width * width + height * height);
        float unitSize = screenRatio * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad);
        // The floor keeps the scale positive when the object is behind the camera.
        return Mathf.Max(0.0001f, (distanceFromCamera / unitSize) * 100);
    }
}
