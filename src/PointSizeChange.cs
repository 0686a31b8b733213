/*
 * Scales its object with zoom and screen size on every size change: orthographicSize 21 on
 * 1920x1080 gives scale 1, and double the size gives double the scale.
 */
using UnityEngine;

public class PointSizeChange : MonoBehaviour
{
    [SerializeField]
    private CameraMover cameraMover;
    private void Start()
    {
        cameraMover.OnCameraSizeChange += UpdatePointSize;
        UpdatePointSize();
    }
    
    private void UpdatePointSize()
    {
        float scale = Camera.main.orthographicSize / 21 * Screen.height / 1080 * Screen.width / 1920;
        transform.localScale = new Vector3(scale, scale, 1);
    }

    private void OnDestroy()
    {
        cameraMover.OnCameraSizeChange -= UpdatePointSize;
    }
}
