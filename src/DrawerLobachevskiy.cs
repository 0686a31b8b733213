/*
 * Geometry and drawing for the upper half-plane model used by the Lobachevskiy tools. A line
 * through two points is either vertical or a semicircle centered on the x-axis. GetLineCenter
 * finds that center, and the left and right point methods give the semicircle's ends on the axis.
 * The Draw methods turn lines, rays, segments, arcs and circles into DrawerEvklid calls, sending
 * vertical cases to the Euclidean drawing directly.
 */
using System;
using UnityEngine;

public static class DrawerLobachevskiy
{
    public static bool IsSmall(double x)
    {
        return DrawerEvklid.IsSmall(x);
    }
    /// <summary>
    /// flag records direction. For a vertical line it is true when a lies above b. Otherwise it is
    /// true when a's angle around the center exceeds b's, which on an upper semicircle means a lies
    /// left of b.
    /// </summary>
    public static EvklidFunctions.Circle GetCircleFromLine(Vector a, Vector b)
    {
        if (IsVertical(a, b))
        {
            return new EvklidFunctions.Circle(GetLineCenter(a, b),a) { flag=a.y>b.y };
        }
        else
        {
            Vector center = GetLineCenter(a, b);
            return new EvklidFunctions.Circle(center, a) { flag = ( (DrawerEvklid.GetRadian(center,a)-DrawerEvklid.GetRadian(center,b)) > 0)};
        }
    }
    public static EvklidFunctions.Arc GetArcFromLine(Vector a, Vector b)
    {
        Vector center = GetLineCenter(a, b);
            return new EvklidFunctions.Arc(center, GetRightPointOfLine(a, b), GetLeftPointOfLine(a, b)) { flag = ((DrawerEvklid.GetRadian(center, a) - DrawerEvklid.GetRadian(center, b)) > 0) };
    }
    public static bool IsVertical(Vector a, Vector b)
    {
        // Relative test: the x gap divided by the larger y must be below 0.01. For example, (1,2)
        // and (1.01,3) give about 0.0033 and count as vertical.
        return Math.Abs((a.x - b.x) / Math.Max(a.y, b.y)) < 0.01;
    }
    public static bool IsSmall(Vector a)
    {
        return DrawerEvklid.IsSmall(a);
    }
    /// <summary>
    /// For vertical pairs the center is NaN, so this end point and the right one are NaN too.
    /// </summary>
    public static Vector GetLeftPointOfLine(Vector point1, Vector point2)
    {
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        double radius = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center - new Vector(radius, 0);
    }
    public static Vector GetNewPointOnLine(Vector point1, Vector point2)
    {
        // The new point sits on the semicircle above the mean of the two x values. For (-1,1) and
        // (1,1), the center is (0,0), r² = 2 and the result is (0, √2).
        if (IsVertical(point1, point2))
        {
            return (point1 + point2) / 2;
        }
        else
        {
            Vector center = GetLineCenter(point1, point2);
            double radius = DrawerEvklid.GetRadius(center, point1, false);
            double x = (point1.x + point2.x) / 2 - center.x;
            return new Vector(x + center.x, Math.Sqrt((radius) - x * x));
        }

    }
    public static Vector GetRightPointOfLine(Vector point1, Vector point2)
    {
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        double radius = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center + new Vector(radius, 0);
    }
    /// <summary>
    /// The numerator simplifies to (px−cx)² + py² + cy², which gives y = cy·cosh d, with d the
    /// half-plane distance from center to point. This is the Euclidean center of that hyperbolic
    /// circle: center (0,1) and point (0,2) give (0,1.25), a circle spanning y = 0.5 to 2.
    /// </summary>
    public static Vector GetEvklidCenterOfCircle(Vector center,Vector point)
    {
        return new Vector(center.x,(
            2*point.x*(point.x-center.x)+center.y*center.y+point.y*point.y+center.x*center.x-point.x*point.x
            )/(2*point.y));
    }
    public static Vector GetLineCenter(Vector point1, Vector point2)
    {
        if (IsVertical(point1, point2))
        {
            return new Vector(double.NaN, double.NaN);
        }
        else
        {
            // Solves (x−x1)² + y1² = (x−x2)² + y2² for the x-axis point equidistant from both;
            // (0,1) and (2,1) give (1,0).
            return new Vector(((point1.y * point1.y - point2.y * point2.y + point1.x * point1.x - point2.x * point2.x) / 2) / (point1.x - point2.x), 0);
        }
    }
    public static void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (IsVertical(point1, point2))
        {
            DrawerEvklid.DrawLine(point1, point2, lineRenderer);
        }
        else
        {
            // Going counterclockwise from the right end (angle 0) to the left end (angle π) draws
            // exactly the upper semicircle.
            DrawerEvklid.DrawArc(GetLineCenter(point1, point2), GetRightPointOfLine(point1, point2), GetLeftPointOfLine(point1, point2), lineRenderer);
        }
    }
    public static void DrawArc(Vector center, Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        DrawerEvklid.DrawArc(GetEvklidCenterOfCircle(center,point1),point1,point2, lineRenderer);
    }
    public static void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (IsVertical(point1, point2))
        {
            DrawerEvklid.DrawRay(point1, point2, lineRenderer);
        }
        else
        {
            Vector center = GetLineCenter(point1, point2);
            // Heading right, the arc runs from the right end back to point1. Heading left, it runs
            // from point1 to the left end.
            if (point1.x < point2.x)
            {
                DrawerEvklid.DrawArc(center, GetRightPointOfLine(point1,point2), point1, lineRenderer);
            }
            else
            {
                DrawerEvklid.DrawArc(center, point1, GetLeftPointOfLine(point1, point2), lineRenderer);
            }
        }
    }
    public static void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer)
    {
        DrawArc(center, point, point, lineRenderer);
    }
    public static void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (IsVertical(point1, point2))
        {
            DrawerEvklid.DrawSection(point1, point2, lineRenderer);
        }
        else
        {
            Vector center = GetLineCenter(point1, point2);
            // Counterclockwise on an upper semicircle moves leftward, so the arc always starts at
            // the point with the larger x.
            if (point1.x < point2.x)
            {
                DrawerEvklid.DrawArc(center, point2,point1,lineRenderer);
            }
            else
            {
                DrawerEvklid.DrawArc(center,point1,point2, lineRenderer);
            }
        }
    }
    public static Vector GetOtherPointOnLineWithTangent(EvklidFunctions.Line tangent,Vector point)
    {
        // A near-zero b coefficient is treated as a vertical tangent, and the point straight above
        // at double height is returned.
        if (IsSmall(tangent.b))
        {
            return new Vector(point.x, point.y * 2);
        }
        else
        {
            // The center is where the perpendicular to the tangent at point meets Line.Base. The
            // result lies on the geodesic through that circle's right end and point.
            Vector center = EvklidFunctions.Intersector.Intersect(EvklidFunctions.Line.Base, tangent.GetPerpendicular(point))[0];
            double radius = new EvklidFunctions.Circle(center, point).r;
            return DrawerLobachevskiy.GetNewPointOnLine(center + new Vector(radius, 0), point);
        }
    }
    public static void DrawLine(LobachevskiyFunctions.Line l, LineRenderer lineRenderer)
    {
        DrawLine(l.a, l.b, lineRenderer);
    }
    public static void DrawSection(LobachevskiyFunctions.Section l, LineRenderer lineRenderer)
    {
        DrawSection(l.a, l.b, lineRenderer);
    }
    public static void DrawRay(LobachevskiyFunctions.Ray l, LineRenderer lineRenderer)
    {
        DrawRay(l.a, l.b, lineRenderer);
    }
    public static void DrawArc(LobachevskiyFunctions.Arc a, LineRenderer lineRenderer)
    {
        DrawArc(a.center, a.point1, a.point2, lineRenderer);
    }
}
