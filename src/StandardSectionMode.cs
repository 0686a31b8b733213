/*
 * Draws the section between two selected points and returns those two points as its standard
 * points; there is no Init override, so the parameters keep their input shape.
 */
using UnityEngine;

public class StandardSectionMode : DrawMode
{
	public StandardSectionMode() : base(new GetObjectType[] {
        GetObjectType.point,
        GetObjectType.point },
        GetObjectType.section,
        true,
        false,
        true,
        false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // Only the first vector of each input row is used as an endpoint.
        DrawerLobachevskiy.DrawSection(new LobachevskiyFunctions.Section(parameters[0][0], parameters[1][0]), lineRenderer);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0] };
    }
}
