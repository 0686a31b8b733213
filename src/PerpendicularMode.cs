/*
 * Builds the perpendicular from a selected point to a selected line-like object and draws it as a
 * line. The object is taken as the line through its first two vectors. Draw stores the
 * perpendicular's two defining points in row 2, which Init creates and GetStandardPoints returns.
 */
using TMPro;
using UnityEngine;

public class PerpendicularMode : DrawMode
{
	public PerpendicularMode() : base(new GetObjectType[] { 
        GetObjectType.linelike, 
        GetObjectType.point }, 
        GetObjectType.line, 
        false,
        false,
        true,
        false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // parameters[1][0] is the selected point the perpendicular passes through.
        LobachevskiyFunctions.Line perp = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]).GetPerpendicular(parameters[1][0]);
        parameters[2][0] = perp.a;
        parameters[2][1] = perp.b;
        DrawerLobachevskiy.DrawLine(perp, lineRenderer);
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects) 
    {
        // Resize adds row 2 for the output; rows 0 and 1 keep the inputs.
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 2);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[2][0], parameters[2][1] };
    }
}
