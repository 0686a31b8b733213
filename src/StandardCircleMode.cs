/*
 * Draws a circle by passing the two chosen points in order to DrawerLobachevskiy.DrawCircle. It
 * returns the same two points as the standard points of the figure and needs no extra parameter
 * slots.
 */
using TMPro;
using UnityEngine;
using EvklidFunctions;

public class StandardCircleMode : DrawMode
{
    public StandardCircleMode()
        : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point },
            GetObjectType.circle, true, false, true, false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        DrawerLobachevskiy.DrawCircle(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0] };
    }
}
