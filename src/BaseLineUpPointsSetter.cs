/*
 * Draws the upper boundary line, pinned at cameraMover.maxY + 0.001, so it marks the highest y the
 * camera may show. It is redrawn once at start and on every camera move, zoom or resize.
 */
using UnityEngine;

public class BaseLineUpPointsSetter : MonoBehaviour
{
    [SerializeField]
    private CameraMover cameraMover;

    private LineRenderer lineRenderer;
    private Mesh mesh;
    private MeshCollider meshCollider;

    private void Start()
    {
        lineRenderer = gameObject.GetComponent<LineRenderer>();
        meshCollider = gameObject.GetComponent<MeshCollider>();
        mesh = new Mesh();
        lineRenderer.positionCount = 2;
        cameraMover.OnAnyCameraChange += UpdatePoints;
        UpdatePoints();
    }

    private void UpdatePoints()
    {
        float scale = Camera.main.orthographicSize / 25 * Screen.width / 1920 * Screen.height / 1080;
        lineRenderer.widthMultiplier = scale;
        Vector3 deltaVecotr = cameraMover.GetDeltaVector();
        Vector3 point1 = Camera.main.transform.position;

        point1.z = -0.5f;

        // Like the lower line, the ends sit at camera x plus and minus the half-width, so the line
        // covers the visible width. Only y is then overridden, with both ends set to the same
        // value.
        Vector3 p1 = point1 - deltaVecotr;
        Vector3 p2 = point1 + new Vector3(deltaVecotr.x, -deltaVecotr.y, 0);
        p1.y = 0.001f + cameraMover.maxY;
        p2.y = 0.001f + cameraMover.maxY;

        lineRenderer.SetPosition(0, p1);
        lineRenderer.SetPosition(1, p2);
    }

    private void OnDestroy()
    {
        cameraMover.OnAnyCameraChange -= UpdatePoints;
    }
}
