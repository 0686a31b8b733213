/*
 * Euclidean helpers for the drawing code: tolerance tests, distances and angles, and routines that
 * fill a LineRenderer with a line, ray, segment, arc or circle. Lines and rays are cut off at ends
 * taken from the main camera's position and CameraMover's delta vector. Arcs are sampled
 * counterclockwise in 0.01-radian steps.
 */
using System;
using UnityEngine;

public static class DrawerEvklid
{
    /// <summary>
    /// Absolute tolerance of 0.0001, used across the drawing code to compare coordinates.
    /// </summary>
    public static bool IsSmall(double x)
    {
        return Math.Abs(x) < 0.0001;
    }
    public static bool IsNormal(Vector a, bool checkY = true)
    {
        // With checkY, a point passes only if it is finite and its y is positive by more than the
        // tolerance. Otherwise only finiteness is checked.
        if (checkY)
        {
            return double.IsFinite(a.x) && double.IsFinite(a.y) && !IsSmall(a.y) && a.y>=0;
        }
        else
        {
            return double.IsFinite(a.x) && double.IsFinite(a.y);
        }
    }
    public static bool IsSmall(Vector a)
    {
        return IsSmall(a.x) && IsSmall(a.y);
    }
    /// <summary>
    /// Returns the squared distance when useSqrt is false.
    /// </summary>
    public static double GetRadius(Vector center, Vector point, bool useSqrt = true)
    {
        point -= center;
        double d= point.x * point.x + point.y * point.y;
        if (useSqrt)
        {
            return Math.Sqrt(d);
        }
        else
        {
            return d;
        }
    }


    private static Vector3 GetDeltaVector()
    {
        return Camera.main.GetComponent<CameraMover>().GetDeltaVector();
    }

    public static void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        Vector point3= new Vector(GetDeltaVector() + Camera.main.transform.position);
        Vector point4 = new Vector(-GetDeltaVector() + Camera.main.transform.position);
        double dy = point1.y - point2.y;
        double dx=point1.x - point2.x;
        // Uses DrawerLobachevskiy's height-relative vertical test. Such lines are drawn from y =
        // -100 to y = 200000 instead of by slope.
        if (DrawerLobachevskiy.IsVertical(point1, point2))
        {
            lineRenderer.SetPosition(0, new Vector(point1.x,-100).ToVector3());
            lineRenderer.SetPosition(1, new Vector(point2.x, 200000).ToVector3());
        }
        else
        {
            // Slope form y = kx + c, with ends at the camera x plus and minus the delta vector's
            // x. For (0,1) and (2,5), k = 2 and c = 1.
            double k = dy / dx;
            double c = point1.y - k * point1.x;
            lineRenderer.SetPosition(0, new Vector(point3.x, point3.x * k + c).ToVector3());
            lineRenderer.SetPosition(1, new Vector(point4.x, point4.x * k + c).ToVector3());
        }
    }
    public static double GetRadian(Vector center,Vector point)
    {
        point -= center;
        // Atan2 returns (-π, π]; adding 2π maps this to [0, 2π), so a point straight below the
        // center gives 3π/2.
        double a = Math.Atan2(point.y, point.x);
        if (a < 0)
        {
            a += 2 * Math.PI;
        }
        return a;
    }
    public static void DrawArc(Vector center,Vector point1,Vector point2, LineRenderer lineRenderer)
    {
        double radian1=GetRadian(center, point1);
        double radian2 = GetRadian(center, point2);
        point1 -= center;
        double radius =Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        // Angles run counterclockwise from point1 to point2, and equal angles add a full turn,
        // which DrawCircle relies on. Only point1 sets the radius.
        if (radian2 <= radian1)
        {
            radian2 += 2 * Math.PI;
        }
        // k whole steps plus an exact end point. A quarter turn gives k = 157 and 159 positions.
        int k = (int)((radian2 - radian1) / 0.01f);
        lineRenderer.positionCount = k + 2;
        Vector vector;
        for (int i = 0; i <= k; i++)
        {
            vector=new Vector(Math.Cos(radian1), Math.Sin(radian1))*radius+center;
            lineRenderer.SetPosition(i, vector.ToVector3());
            radian1 += 0.01f;
        }
        vector = new Vector(Math.Cos(radian2), Math.Sin(radian2)) * radius + center;
        lineRenderer.SetPosition(k+1, vector.ToVector3());
    }
    public static void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        Vector point3 = new Vector(Camera.main.transform.position);
        double dy = point1.y - point2.y;
        double dx = point1.x - point2.x;
        lineRenderer.SetPosition(0, point1.ToVector3());
        if (DrawerLobachevskiy.IsVertical(point1, point2))
        {
            if (point1.y < point2.y)
            {
                lineRenderer.SetPosition(1, new Vector(point1.x, 200000).ToVector3());
            }
            else
            {
                lineRenderer.SetPosition(1, new Vector(point1.x, -100).ToVector3());
            }
        }
        else
        {

            // The far end goes toward point2's side: plus the delta vector when point2 is right of
            // point1, minus it otherwise.
            if (point1.x < point2.x)
            {
                point3 += GetDeltaVector();
            }
            else
            {
                point3 -= GetDeltaVector();
            }
            Debug.Log($"{point1}\n{point2}");
            double k = dy / dx;
            double c = point1.y - k * point1.x;
            lineRenderer.SetPosition(1, new Vector(point3.x, point3.x * k + c).ToVector3());
        }
    }
    public static void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer)
    {
        DrawArc(center, point, point, lineRenderer);
    }
    public static void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, point1.ToVector3());
        lineRenderer.SetPosition(1, point2.ToVector3());
    }
    public static EvklidFunctions.Line GetLineWithAngleFromGorizont(double alpha, Vector point)
    {
        // Exact comparison with π/2 gives x = px. In both branches the arguments a, b, c satisfy
        // a·px + b·py + c = 0.
        if (alpha == Math.PI/2)
        {
            return new EvklidFunctions.Line(1, 0, -point.x);
        }
        else
        {
            return new EvklidFunctions.Line(-Math.Tan(alpha), 1, (Math.Tan(alpha)) * point.x - point.y);
        }
    }
    public static EvklidFunctions.Line GetLineWithAngleFromGorizontWithOrder(double alpha,Vector point)
    {
        bool x = false;
        // Folds alpha into [0, π] one π at a time and toggles x at each step. An odd count returns
        // the negated line, so 5π/4 becomes π/4 negated and 2π becomes π negated.
        while (alpha > Math.PI)
        {
            alpha -= Math.PI;
            x = !x;
        }
        while (alpha < 0)
        {
            alpha += Math.PI;
            x = !x;
        }
        if (x)
        {
            return -GetLineWithAngleFromGorizont(alpha, point);
        }
        else
        {
            return GetLineWithAngleFromGorizont(alpha, point);
        }
    }
}
