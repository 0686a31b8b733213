/*
 * Euclidean building blocks under the hyperbolic figures: circles that carry an orientation flag,
 * arcs stored as a range of polar angles, and containment tests that compare values with zero
 * through DrawerEvklid.IsSmall. Circle builds its tangents and inversions from Line, Section and
 * Intersector. Container decides whether a computed point lies on a line, section, ray, circle or
 * arc.
 */
using UnityEngine;

namespace EvklidFunctions
{
    public class Arc : Circle
    {
        public Vector point1, point2;
        public double rad1, rad2;
        public Arc(Vector center, Vector point1, Vector point2) : base(center, point1)
        {
            this.point1 = point1;
            this.point2 = point2;
            this.rad1 = DrawerEvklid.GetRadian(Center, point1);
            this.rad2 = DrawerEvklid.GetRadian(Center, point2);
            // rad1 and rad2 are the polar angles of point1 and point2 around the center. When rad1
            // ≥ rad2, 2π is added to rad2 so that the arc is the sweep of increasing angle from
            // point1 to point2; for example, 3 and 1 become 3 and about 7.28. Equal angles give a
            // full turn.
            if (this.rad1 >= this.rad2)
            {
                this.rad2 += 2f * System.Math.PI;
            }
        }

        public override string ToString()
        {
            return $"Arc center on {Center} with r={r}, points = {point1}, {point2}, flag={flag}, rad1={rad1}, rad2={rad2}";
        }
    }
    public class Circle : EvklidObject
    {
        public double x;
        public double y;
        public double r;
        /// <summary>
        /// Orientation flag; GetTangentWhenOnCircle reverses its tangent when it is set.
        /// </summary>
        public bool flag;

        public Vector Center
        {
            get
            {
                return new Vector(x, y);
            }
        }
        /// <summary>
        /// Inversion by ruler construction, where a point on the circle maps to itself. From
        /// outside, the tangent's touch point is dropped perpendicularly onto the center–point
        /// line. With no tangents, the chord through point perpendicular to that line meets the
        /// circle at iPoint2, and the tangent at iPoint2 crosses the line at the image.
        /// </summary>
        public Vector Inverse(Vector point)
        {
            if (Container.Contain(this, point))
            {
                return point;
            }
            Line[] tangentLines = GetTangentLines(point);
            Line line = new Line(Center, point);
            if (tangentLines.Length == 0)
            {
                Vector iPoint2 = Intersector.Intersect(line.GetPerpendicular(point), this)[0];
                return Intersector.Intersect(line, new Line(Center, iPoint2).GetPerpendicular(iPoint2))[0];
            }
            Section tline = (Section)tangentLines[0];
            // The tangent Section may store point at either end, so the other end is taken as the
            // touch point.
            Vector iPoint = tline.start == point ? tline.finish : tline.start;
            return Intersector.Intersect(line, line.GetPerpendicular(iPoint))[0];
        }

        public Circle(Vector center, double radius)
        {
            this.x = center.x;
            this.y = center.y;
            this.r = radius;
        }
        public Circle(Vector center, Vector point) : this(center,
            System.Math.Sqrt(System.Math.Pow((center - point).x, 2) + System.Math.Pow((center - point).y, 2)))
        {
        }

        public override string ToString()
        {
            return $"Circle center on {Center} with r={r} flag={flag}";
        }

        /// <summary>
        /// Touch points are where this circle meets the circle whose diameter joins point and the
        /// center. Each tangent is returned as a Section from touch point to point. A point on the
        /// circle gets its single perpendicular Line instead.
        /// </summary>
        public Line[] GetTangentLines(Vector point)
        {
            Vector middle = new Section(point, Center).GetMiddle();
            if (Container.Contain(this, point))
            {
                return new Line[] { new Line(point, Center).GetPerpendicular(point) };
            }
            Vector[] points = Intersector.Intersect(this, new Circle(middle, Center));
            Line[] ans = new Line[points.Length];
            for (var i = 0; i < points.Length; i++)
            {
                ans[i] = new Section(points[i], point);
            }
            return ans;
        }
        public Line GetTangentWhenOnCircle(Vector point)
        {
            Line temp = new Line(point, Center).GetPerpendicular(point);
            if (flag)
            {
                return -temp;
            }
            return temp;
        }
    }
    public class EvklidObject
    {
        public EvklidObject() { }
    }
    public static class Container
    {
        public static bool Contain(Line a, Vector b)
        {
            // Tests a·x + b·y + c against zero within IsSmall's tolerance.
            return DrawerEvklid.IsSmall(a.a * b.x + a.b * b.y + a.c);
        }
        public static bool Contain(Section a, Vector b, bool checkLine = true)
        {
            if (checkLine && !Contain((Line)a, b))
            {
                return false;
            }
            // Range test on x, or on y when the section is vertical; either end order passes.
            if (a.start.x != a.finish.x)
            {
                return (b.x <= a.finish.x && b.x >= a.start.x) || (b.x >= a.finish.x && b.x <= a.start.x);
            }
            return (b.y >= a.start.y && b.y <= a.finish.y) || (b.y <= a.start.y && b.y >= a.finish.y);
        }
        public static bool Contain(Arc a, Vector b, bool checkCircle = true)
        {
            // Moves the point's angle into the arc's turn: down while it is above rad2, then up
            // while it is below rad1. For example, with rad1=3 and rad2≈7.28, an angle of 0.5
            // becomes about 6.78 and passes.
            double rad = DrawerEvklid.GetRadian(a.Center, b);
            while (rad > a.rad2)
            {
                rad -= 2 * System.Math.PI;
            }
            while (rad < a.rad1)
            {
                rad += 2 * System.Math.PI;
            }
            if (checkCircle)
            {
                return Contain((Circle)a, b) && a.rad1 <= rad && rad <= a.rad2;
            }
            return a.rad1 <= rad && rad <= a.rad2;
        }
        public static bool Contain(Circle c, Vector point)
        {
            var xmc = c.x - point.x;
            var ymc = c.y - point.y;
            // The squared distance minus r² must be near zero, so only points on the rim count,
            // not points inside.
            return DrawerEvklid.IsSmall((xmc * xmc) + (ymc * ymc) - (c.r * c.r));
        }
        public static bool Contain(Ray r, Vector point, bool checkLine = true)
        {
            if (checkLine && !Contain((Line)r, point))
            {
                return false;
            }
            var d = r.direction;
            // The direction picks the side to test: the sign of x first, and the sign of y only
            // for vertical rays.
            if (d.x > 0)
            {
                return point.x >= r.start.x;
            }
            else if (d.x < 0)
            {
                return point.x <= r.start.x;
            }
            else if (d.y > 0)
            {
                return point.y >= r.start.y;
            }
            else 
            {
                return point.y <= r.start.y;
            }
        }
    }
}
