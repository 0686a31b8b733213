/*
 * Highlights an object while it is selected. Setup runs on the first Select or Deselect call.
 * Number labels are never highlighted. Objects with a child named Select toggle that sprite, and
 * all other objects swap their LineRenderer between grey and blue gradients.
 */
using TMPro;
using UnityEngine;

public class SelectScript : MonoBehaviour
{
    public SpriteRenderer myrenderer;
    public LineRenderer lineRenderer;

    private readonly Gradient basik = new Gradient();
    private readonly Gradient highlighted = new Gradient();

    public Data data;

    private void Init()
    {
        data = gameObject.GetComponent<Data>();

        // Numbers return before any renderer lookup, so both renderers stay unset; Select and
        // Deselect must return early for numbers too.
        if (data.type == GetObjectType.number) return;

        Transform select = transform.Find("Select");

        if (select != null) {
            myrenderer = select.gameObject.GetComponent<SpriteRenderer>();
            lineRenderer = null;
        }
        else {
            myrenderer = null;
            lineRenderer = gameObject.GetComponent<LineRenderer>();
        }

        GradientColorKey[] g1 = new GradientColorKey[2];
        GradientColorKey[] g2 = new GradientColorKey[2];

        g1[0] = new GradientColorKey(new Color(150f / 255f, 150f / 255f, 150f / 255f), 0.0f);
        g1[1] = new GradientColorKey(new Color(150f / 255f, 150f / 255f, 150f / 255f), 1.0f);

        g2[0] = new GradientColorKey(new Color(76f / 255f, 160f / 255f, 1), 0.0f);
        g2[1] = new GradientColorKey(new Color(76f / 255f, 160f / 255f, 1), 1.0f);

        basik.colorKeys = g1;
        highlighted.colorKeys = g2;
    }

    public void Select()
    {
        // A null data means Init has not run yet.
        if (data == null) Init();
        if (data.type == GetObjectType.number) return;
        if (myrenderer != null) myrenderer.enabled = true;
        else lineRenderer.colorGradient = highlighted;
    }
    public void Deselect()
    {
        if (data == null) Init();
        if (data.type == GetObjectType.number) return;
        if (myrenderer != null) myrenderer.enabled = false;
        else lineRenderer.colorGradient = basik;
    }

    
}
