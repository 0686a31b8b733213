/*
 * Places a point at a given angle around a selected origin, using two points and a number. The
 * Line from origin to c gives the reference direction, and the Circle built from origin and c
 * gives the ring the result lies on. A Euclidean line at the summed angle fixes a hyperbolic line
 * through origin; its intersection with the circle is reflected across the reference line. The
 * result goes into the row that Init appends.
 */
using TMPro;
using UnityEngine;

internal class PointFromAngleMode : DrawMode
{
	public PointFromAngleMode() : base(new GetObjectType[] { 
        GetObjectType.point, 
        GetObjectType.point, 
        GetObjectType.number }, 
        GetObjectType.point, 
        true,
        false,
        true,
        false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector c = parameters[0][0];
        Vector origin = parameters[1][0];
        LobachevskiyFunctions.Line originLine = new LobachevskiyFunctions.Line(origin, c);
        LobachevskiyFunctions.Circle circle =  new LobachevskiyFunctions.Circle(origin, c);
        // Angle of the reference line at origin, measured from the horizontal.
        double originAngle = originLine.GetAngleFromGorizont(origin);
        // The number input is read from the x component of parameters[2][0].
        double angle = parameters[2][0].x;
        Vector point = DrawerLobachevskiy.GetOtherPointOnLineWithTangent(DrawerEvklid.GetLineWithAngleFromGorizont(originAngle + angle, origin), origin);
        LobachevskiyFunctions.Line line = new LobachevskiyFunctions.Line(origin, point);
        double angleBetween = originAngle + angle;
        // These loops bring the sum into [0, 2π]. For example, originAngle 0.5 and angle -1 give
        // -0.5, which becomes 5.783.
        for (; angleBetween < 0; angleBetween += 2 * System.Math.PI) { }
        for (; angleBetween > 2 * System.Math.PI; angleBetween -= 2 * System.Math.PI) { }
        // Sums in [π/2, 3π/2] negate the line: 0.5 + 3 = 3.5 is negated, 5.783 is not.
        if (1.5 * System.Math.PI >= angleBetween && angleBetween >= System.Math.PI / 2) line = -line;
        // Takes the first intersection; an empty array makes this index throw.
        Vector result = LobachevskiyFunctions.Intersector.Intersect(line, circle)[0];
        result = originLine.Simmetry(result);
        gameObject.transform.localPosition = result.ToVector3();
        parameters[parameters.Length - 1][0] = result;
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TMPro.TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, parameters.Length + 1);
        System.Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[parameters.Length - 1][0] };
    }
}
