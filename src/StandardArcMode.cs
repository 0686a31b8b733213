/*
 * Draws an arc by passing the three chosen points to DrawerLobachevskiy.DrawArc, and keeps the
 * same three points as the standard points of the figure.
 */
using TMPro;
using UnityEngine;
using EvklidFunctions;

class StandardArcMode : DrawMode
{
    public StandardArcMode()
        : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point },
           GetObjectType.arc, true, false, true, false)
    {
    }

    /// <summary>
    /// Lets other modes reuse arc drawing with different input types and result type, keeping the
    /// same flags.
    /// </summary>
    public StandardArcMode(GetObjectType[] getObjectTypes, GetObjectType name)
        : base(getObjectTypes, name, true, false, true, false) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        DrawerLobachevskiy.DrawArc(parameters[0][0], parameters[1][0], parameters[2][0], lineRenderer);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0], parameters[2][0] };
    }
}
