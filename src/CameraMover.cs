/*
 * Drives the orthographic camera from the keyboard and reports changes through two events:
 * OnAnyCameraChange for any move, zoom or resize, and OnCameraSizeChange only for zoom or resize.
 * W, A, S and D pan, and the arrow keys zoom. Vertical motion is clamped so the bottom of the view
 * stays above 0 and its top stays below maxY. GetDeltaVector gives the half-extents of the view,
 * which other components use to place lines and colliders.
 */
using System;
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    public Action OnCameraSizeChange;
    public Action OnAnyCameraChange;
    public int a = 10;
    public Transform camTransform;

    private Camera cameraobj;
    private readonly float alpha = 0.05f;
    private readonly float zoomeps = 0.01f;
    private const float eps = 0.00001f;
    public readonly float maxY = 20000;
    private float lastWidth;
    private float lastHeight;

    private void Awake()
    {
        camTransform = GetComponent<Transform>();
        cameraobj = GetComponent<Camera>();
    }

    /// <summary>
    /// Half-width and half-height of the visible area in world units; size 10 on 1920x1080 gives
    /// (17.78, 10, 0).
    /// </summary>
    public Vector3 GetDeltaVector()
    {
        float h = cameraobj.orthographicSize;
        float w = h * Screen.width / Screen.height;
        return new Vector3(w, h, 0);
    }

    private void Start()
    {
        // Centers the camera on its half-extents, so the lower-left corner of the view lands at
        // (0, eps) and the camera keeps its z. lastWidth and lastHeight start at 0, so both events
        // fire here on the first frame.
        camTransform.position = GetDeltaVector() + new Vector3(0, eps, camTransform.position.z);
        if(lastWidth != Screen.width || lastHeight != Screen.height)
        {
            OnAnyCameraChange?.Invoke();
            OnCameraSizeChange?.Invoke();
            lastHeight = Screen.height;
            lastWidth = Screen.width;
        }
    }

    private void LateUpdate()
    {
        if(lastWidth != Screen.width || lastHeight != Screen.height)
        {
            OnAnyCameraChange?.Invoke();
            OnCameraSizeChange?.Invoke();
            lastHeight = Screen.height;
            lastWidth = Screen.width;
        }
        // The pan step is 5% of the size, so each pan covers the same share of the screen at any
        // zoom.
        float delta = alpha * cameraobj.orthographicSize;
        if (Input.GetKey(KeyCode.W))
        {
            camTransform.position = new Vector3(camTransform.position.x,
                                                Mathf.Min(camTransform.position.y + delta, maxY - GetDeltaVector().y - eps),
                                                camTransform.position.z);
            OnAnyCameraChange?.Invoke();
        }
        if (Input.GetKey(KeyCode.A))
        {
            camTransform.position += delta * Vector3.left;
            OnAnyCameraChange?.Invoke();
        }
        if (Input.GetKey(KeyCode.D))
        {
            camTransform.position += delta * Vector3.right;
            OnAnyCameraChange?.Invoke();
        }
        if (Input.GetKey(KeyCode.S))
        {
            camTransform.position = new Vector3(camTransform.position.x,
                                                Mathf.Max(camTransform.position.y - delta, GetDeltaVector().y + eps),
                                                camTransform.position.z);
            OnAnyCameraChange?.Invoke();
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            float prev = cameraobj.orthographicSize; 
            cameraobj.orthographicSize += zoomeps * cameraobj.orthographicSize;
            // A 1% zoom-out is undone when the larger view would cross eps at the bottom or maxY +
            // eps at the top. Subtracting zoomeps * prev takes back the amount just added.
            if ((camTransform.position - GetDeltaVector()).y < eps)
            {
                cameraobj.orthographicSize -= zoomeps * prev;
            } else if ((camTransform.position + GetDeltaVector()).y >= eps + maxY)
            {
                cameraobj.orthographicSize -= zoomeps * prev;
            } else
            {
                OnAnyCameraChange?.Invoke();
                OnCameraSizeChange?.Invoke();
            }
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            var newS = cameraobj.orthographicSize - zoomeps * cameraobj.orthographicSize;
            // Zooming in stops once the size would drop below 1.
            if (newS >= 1)
            {
                cameraobj.orthographicSize = newS;
                OnAnyCameraChange?.Invoke();
                OnCameraSizeChange?.Invoke();
            }
        }
    }
}
