/*
 * Draws the line through two selected points. Without an Init override, the two input points
 * themselves are the standard points.
 */
using UnityEngine;

internal class StandardLineMode : DrawMode
{
	public StandardLineMode() : base(new GetObjectType[] {
        GetObjectType.point,
        GetObjectType.point },
        GetObjectType.line,
        true,
        false,
        true,
        false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // Only the first vector of each input row is used.
        DrawerLobachevskiy.DrawLine(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0] };
    }
}
