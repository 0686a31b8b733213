/*
 * Keeps a box collider over a menu area of 510 by 1020 reference pixels on a 1920-wide screen. The
 * collider is resized and moved whenever the camera size or the screen changes.
 */
using UnityEngine;

public class MenuColliderUpdater : MonoBehaviour
{
    [SerializeField]
    private BoxCollider menuCollider;

    [SerializeField]
    private CameraMover cameraMover;

    private void Start()
    {
        cameraMover.OnCameraSizeChange += UpdateCollider;
        UpdateCollider();
    }

    private void UpdateCollider()
    {
        // 2 * cameraSize / screenheight = realHeight / oldHeight
        float lengthScale = Camera.main.orthographicSize * 2 / Screen.height;
        // Size 10 on 1920x1080 gives lengthScale 20/1080 ≈ 0.0185, so the box is about 9.44 by
        // 18.89 world units.
        Vector3 scale = new Vector3(510 * lengthScale * Screen.width / 1920, 
                                    1020 * lengthScale * Screen.width / 1920, 1);
        Vector3 cameraPosition = cameraMover.GetDeltaVector();
        float distScale= 1f * Screen.width / 1920;
        // The center sits half the box size plus a 10-reference-pixel margin in from the
        // half-extents corner. Negating x moves it to the upper-left, and z is set to 10.
        Vector3 delta = (cameraPosition - scale / 2 - new Vector3(10 * distScale, 10 * distScale, 0) * lengthScale);

        delta.z = 10;
        delta.x = -delta.x;

        menuCollider.size = scale;
        menuCollider.center = delta;
    }
}
