/*
 * Builds, for a selected line and point, two lines through the point. When the input is a
 * semicircle, DrawLine1 uses its right end on the axis and DrawLine2 its left end. Inputs may be
 * clicked in any order. Init registers a second figure drawn by DrawOtherLine, and the orientation
 * flag from GetCircleFromLine decides which figure runs which construction, so the two figures
 * together always cover both. Each figure stores the given point and the constructed point in its
 * last slot for GetStandardPoints.
 */
using System;
using UnityEngine;

public class LimitLinesMode:DrawMode
{
    /// <summary>
    /// Slot 0 takes a line-like object and slot 1 a point; the false argument turns off ordered
    /// filling.
    /// </summary>
    public LimitLinesMode():base(new GetObjectType[] { GetObjectType.linelike, GetObjectType.point }, GetObjectType.line,false)
    {
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other, ref UnityEngine.GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[parameters.Length - 1], 2);
        script.Add(new UpdateScriptSupport(
            GetNewLineRenderer(),
            DrawOtherLine,
            types,
            GetStandardPoints,
            GetObjectType.line,
            gameObjects, InitOtherLine, PostInit));
    }    
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {

        // Because this branch is the mirror of DrawOtherLine's, each figure's end is chosen
        // relative to the input's direction from a to b, not a fixed side.
        if (DrawerLobachevskiy.GetCircleFromLine(parameters[0][0],parameters[0][1]).flag)
        {
            DrawLine2(ref parameters, lineRenderer, gameObject, types, ref other);
        }
        else
        {
            DrawLine1(ref parameters, lineRenderer, gameObject, types, ref other);
        }
    }
    public void DrawOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {
        if (DrawerLobachevskiy.GetCircleFromLine(parameters[0][0], parameters[0][1]).flag)
        {

            DrawLine1(ref parameters, lineRenderer, gameObject, types, ref other);
        }
        else
        {
            DrawLine2(ref parameters, lineRenderer, gameObject, types, ref other);
        }
    }
    public void InitOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other, ref UnityEngine.GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[parameters.Length - 1], 2);
    }

    public void DrawLine1(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {
        // Slot 2 holds (given point, constructed point). The constructed point lies on the
        // geodesic from the chosen end to the given point, so DrawLine through those two draws
        // that whole geodesic.
        parameters[parameters.Length - 1][0] = parameters[1][0];
        if (DrawerLobachevskiy.IsVertical(parameters[0][0], parameters[0][1]))
        {
            EvklidFunctions.Line l1 = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]).line;
            Vector center = EvklidFunctions.Intersector.Intersect(EvklidFunctions.Line.Base, l1)[0];
            Vector newPoint = DrawerLobachevskiy.GetNewPointOnLine(center, parameters[1][0]);
            parameters[parameters.Length - 1][1] = newPoint;
            DrawerLobachevskiy.DrawLine(newPoint,parameters[1][0], lineRenderer);
        }
        else
        {
            Vector newPoint = DrawerLobachevskiy.GetNewPointOnLine(DrawerLobachevskiy.GetRightPointOfLine(parameters[0][0], parameters[0][1]), parameters[1][0]);
            parameters[parameters.Length - 1][1] = newPoint;
            DrawerLobachevskiy.DrawLine(newPoint, parameters[1][0], lineRenderer);
        }
    }
    public void DrawLine2(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {
        parameters[parameters.Length - 1][0] = parameters[1][0];
        if (DrawerLobachevskiy.IsVertical(parameters[0][0], parameters[0][1]))
        {
            EvklidFunctions.Line l1 = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]).line;
            // Differs from DrawLine1's vertical case by meeting Line.Base with GetParalelLine
            // through the given point. Slot 2 is then swapped so the constructed point comes
            // first.
            Vector center = EvklidFunctions.Intersector.Intersect(EvklidFunctions.Line.Base, l1.GetParalelLine(parameters[1][0]))[0];
            Vector newPoint = DrawerLobachevskiy.GetNewPointOnLine(center, parameters[1][0]);
            parameters[parameters.Length - 1][1] = newPoint;
            DrawerLobachevskiy.DrawLine(newPoint, parameters[1][0], lineRenderer);
            (parameters[parameters.Length - 1][0], parameters[parameters.Length - 1][1]) = (parameters[parameters.Length - 1][1], parameters[parameters.Length - 1][0]);
        }
        else
        {
            Vector newPoint = DrawerLobachevskiy.GetNewPointOnLine(DrawerLobachevskiy.GetLeftPointOfLine(parameters[0][0], parameters[0][1]), parameters[1][0]);
            parameters[parameters.Length - 1][1] = newPoint;
            DrawerLobachevskiy.DrawLine(newPoint, parameters[1][0], lineRenderer);
        }
    }
    /// <summary>
    /// Other tools read the constructed line from slot 2, not from the inputs.
    /// </summary>
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[parameters.Length - 1][0], parameters[parameters.Length - 1][1] };
    }
}
