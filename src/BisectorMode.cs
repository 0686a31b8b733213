/*
 * Builds the bisector of two selected lines in the Lobachevskiy model as two separate figures. The
 * mode's own figure draws the first line returned by GetBisectors, and Init registers a second
 * figure that draws the other. Each figure grows its parameters array to three slots and stores
 * its bisector's two defining points in the last slot, where GetStandardPoints reads them back for
 * other tools.
 */
using System;
using UnityEngine;

internal class BisectorMode:DrawMode
{
    public BisectorMode():base(new GetObjectType[] {GetObjectType.linelike, GetObjectType.linelike},GetObjectType.line)
    {
    }
    /// <summary>
    /// Recomputes from the two input lines on every call, so the result follows moved inputs. Index
    /// 0 of the bisector pair belongs to this figure and index 1 to DrawOtherLine.
    /// </summary>
    public override  void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {
        LobachevskiyFunctions.Line l1 = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]);
        LobachevskiyFunctions.Line l2 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
        LobachevskiyFunctions.Line[] b = l1.GetBisectors(l2);
        DrawerLobachevskiy.DrawLine(b[0], lineRenderer);
        parameters[parameters.Length - 1][0] = b[0].a;
        parameters[parameters.Length - 1][1] = b[0].b;
    }
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other, ref UnityEngine.GameObject[] gameObjects)
    {
        // Slots 0 and 1 hold the input lines and slot 2 the output. When slot 2 is null,
        // Array.Resize creates a two-element array, so Draw can write into it.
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
    public void InitOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other, ref UnityEngine.GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[parameters.Length - 1], 2);
    }
    public void DrawOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref System.Object[] other)
    {
        LobachevskiyFunctions.Line l1 = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]);
        LobachevskiyFunctions.Line l2 = new LobachevskiyFunctions.Line(parameters[1][0], parameters[1][1]);
        LobachevskiyFunctions.Line[] b = l1.GetBisectors(l2);
        DrawerLobachevskiy.DrawLine(b[1], lineRenderer);
        parameters[parameters.Length - 1][0] = b[1].a;
        parameters[parameters.Length - 1][1] = b[1].b;
    }
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {  parameters[parameters.Length - 1][0], parameters[parameters.Length - 1][1] };
    }
}
