/*
 * Places the mirror image of a selected point across a selected line-like object. Init appends a
 * one-vector output row, Draw fills it and moves the object there, and GetStandardPoints returns
 * it.
 */
using UnityEngine;

public class LineSymmetryMode : DrawMode
{
    public LineSymmetryMode() : base(new GetObjectType[] { 
        GetObjectType.linelike, 
        GetObjectType.point }, GetObjectType.point, 
        false,
        false,
        true,
        false)
    {

    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // Whatever line-like kind was chosen, only its first two vectors are used to build the
        // Line. Simmetry reflects parameters[1][0], the chosen point.
        parameters[parameters.Length - 1][0] = new LobachevskiyFunctions.Line(parameters[0][0], parameters[0][1]).Simmetry(parameters[1][0]);
        gameObject.transform.localPosition = parameters[parameters.Length - 1][0].ToVector3();
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Appends the output row after the input rows, so the last row is always the result.
        System.Array.Resize(ref parameters, parameters.Length + 1);
        System.Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
