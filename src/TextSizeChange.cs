/*
 * Scales a text object with zoom and screen size whenever the camera size or the screen changes.
 * It uses the same rule as points: orthographicSize 21 on 1920x1080 gives scale 1.
 */
using UnityEngine;

public class TextSizeChange : MonoBehaviour
{
    [SerializeField]
    private CameraMover cameraMover;

    private BoxCollider boxCollider;
    private void Start()
    {
        boxCollider = gameObject.GetComponent<BoxCollider>();
        cameraMover.OnCameraSizeChange += UpdateTextSize;
        UpdateTextSize();
    }

    private void UpdateTextSize()
    {
        float scale = Camera.main.orthographicSize / 21 * Screen.height / 1080 * Screen.width / 1920;
        transform.localScale = new Vector3(scale, scale, 1);
    }

    private void OnDestroy()
    {
        cameraMover.OnCameraSizeChange -= UpdateTextSize;
    }
}
