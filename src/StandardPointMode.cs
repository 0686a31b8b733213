/*
 * Handles a single selected point. Init destroys the newly made game object, Draw does nothing,
 * and the standard points are the selected point's own vectors, parameters[0].
 */
using UnityEngine;

public class StandardPointMode : DrawMode
{
	public StandardPointMode() : base(new GetObjectType[] {
        GetObjectType.point },
        GetObjectType.point,
        true,
        false,
        true,
        false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {

    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Unity defers Object.Destroy until after the current frame's update loop, so the object
        // still exists for the rest of this call.
        Object.Destroy(gameObject);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return parameters[0];
    }
}
