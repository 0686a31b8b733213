/*
 * Rescales the width of a line on zoom or resize and rebakes it into the MeshCollider, so that
 * mouse raycasts hit the line at its drawn width.
 */
using UnityEngine;

public class LineRendererSizeChanger : MonoBehaviour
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
        cameraMover.OnCameraSizeChange += UpdateWidth;
        UpdateWidth();
    }

    private void UpdateWidth()
    {
        float scale = Camera.main.orthographicSize / 25 * Screen.width / 1920 * Screen.height / 1080;
        lineRenderer.widthMultiplier = scale;
        // An empty line has nothing to bake, so its collider is left as it is.
        if (lineRenderer.positionCount != 0)
        {
            lineRenderer.BakeMesh(mesh, false);
            meshCollider.sharedMesh = mesh;
        }
    }

    private void OnDestroy()
    {
        cameraMover.OnCameraSizeChange -= UpdateWidth;
        // The baked mesh is created by this component, so it is destroyed here as well.
        Destroy(mesh);
    }
}
