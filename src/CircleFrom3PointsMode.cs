/*
 * Builds a circle through three chosen points. The Euclidean circumcenter comes from crossing the
 * perpendicular bisectors of two sides. A second center with the same x is stored in a fourth
 * parameter slot and serves as a standard point together with the first input.
 */
using UnityEngine;
using TMPro;
using EvklidFunctions;

public class CircleFrom3PointsMode : DrawMode
{
    public CircleFrom3PointsMode()
    : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point },
           GetObjectType.circle, true, false, true, false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector p1 = parameters[0][0];
        Vector p2 = parameters[1][0];
        Vector p3 = parameters[2][0];
        Section s1 = new Section(p1, p2);
        Section s2 = new Section(p2, p3);
        Line l1 = s1.GetMiddlePerpendicular();
        Line l2 = s2.GetMiddlePerpendicular();
        Vector newPoint = Intersector.Intersect(l1, l2)[0];

        // The y of this center equals sqrt(newPoint.y² − R²), where R is the distance from
        // newPoint to p1. For example, newPoint (0,5) and p1 (3,5) give R = 3 and y = 4. When R
        // exceeds newPoint.y, Math.Sqrt returns NaN.
        Vector trueCenter = new Vector(newPoint.x, System.Math.Sqrt(2 * p1.y * newPoint.y - p1.y * p1.y - (p1.x - newPoint.x) * (p1.x - newPoint.x)));
        parameters[3][0] = trueCenter;
        if (!DrawerEvklid.IsNormal(trueCenter))
        {
            throw new System.NotFiniteNumberException($"trueCenter={trueCenter}");
        }
        DrawerEvklid.DrawCircle(newPoint, p1, lineRenderer);
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, TextMeshPro textMeshPro, GameObject gameObject, GetObjectType[] types, ref object[] other, ref GameObject[] gameObjects)
    {
        // Adds the fourth slot that Draw writes the computed center into.
        System.Array.Resize(ref parameters, 4);
        System.Array.Resize(ref parameters[3], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[3][0], parameters[0][0] };
    }
}
