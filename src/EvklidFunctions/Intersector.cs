/*
 * Finds where lines, circles and their bounded parts meet, returning zero, one or two Vector
 * points. Line pairs use Cramer's rule, while circle cases move the origin to a circle's centre
 * and pass one line to SupportIntersectWithCircleOnZeros, which orders its roots with SortAtLine
 * and shifts them back. Arcs, sections and rays are intersected through their underlying Circle or
 * Line, keeping only points that Container.Contain accepts for each bounded operand. Mirrored
 * overloads only swap arguments, so argument order does not change result order.
 */
using System;
using System.Collections.Generic;
namespace EvklidFunctions
{
    public static class Intersector
    {
        /// <summary>
        /// Reverses a pair; shorter arrays come back unchanged, and longer ones are cut to their
        /// first two, swapped.
        /// </summary>
        public static Vector[] Swap(Vector[] r)
        {
            if (r.Length < 2)
                return r;
            return new Vector[] {r[1], r[0]};
        }

        /// <summary>
        /// Cramer's rule with determinant e: x - y = 0 and x + y - 2 = 0 give x = 2, y = 2, e = 2,
        /// so the point (1, 1).
        /// </summary>
        public static Vector[] Intersect(Line a, Line b)
        {
            //a.x*x+a.y*y+a.z=0;
            //b.x*x+b.y*y+b.z=0;

            //x = (b.y*(-a.z) - a.y*(-b.z))/(a.x*b.y-a.y*b.x)
            //y = (a.x*(-b.z) - b.x*(-a.z))/(a.x*b.y-a.y*b.x)

            double x = a.b*b.c - b.b*a.c, y = a.c*b.a - a.a*b.c, e = a.a*b.b - a.b*b.a;
            // Parallel lines make e zero, so the quotient is infinite or NaN; the point is
            // returned only if DrawerEvklid.IsNormal accepts it.
            if (DrawerEvklid.IsNormal(new Vector(x / e, y / e), false))
                return new Vector[] {new Vector(x / e, y / e)};
            else
                return new Vector[] {};
        }

        public static Vector[] Intersect(Circle c1, Circle c2)
        {
            //вычитание уравнения различает пересечения на ноль
            //x*x+y*y-r^2=0
            //(x-a)^2+(y-b)^2+q=0
            //->
            //2ax+2by-a^2-b^2-q-r^2=0
            double a = c2.x - c1.x, b = c2.y - c1.y;
            Vector[] v = SupportIntersectWithCircleOnZeros(c1,
                new Line(2*a, 2*b, c2.r*c2.r-c1.r*c1.r-a*a-b*b));
            // Swapped when exactly one circle has flag set.
            if (c1.flag ^ c2.flag)
                return Swap(v);
            else
                return v;
        }

        public static Vector[] Intersect(Circle c, Line l)
        {
            // Substituting x = x' + c.x, y = y' + c.y adds a*c.x + b*c.y to the constant, giving
            // the line in circle-centred coordinates.
            Vector[] points = SupportIntersectWithCircleOnZeros(c,
                new Line(l.a, l.b,
                    l.c + l.a*c.x+l.b*c.y));
            if (c.flag)
                return Swap(points);
            else
                return points;
        }

        public static Vector[] Intersect(Line l, Circle c)
        {
            return Intersect(c, l);
        }

        public static Vector[] Intersect(Circle a, Arc b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Circle)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Arc a, Circle b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Arc a, Arc b)
        {
            List<Vector> l = new List<Vector>();
            // Intersect(Arc, Circle) goes through Intersect(Circle, Arc), which already filters by
            // a, so this loop adds b's filter.
            foreach (var x in Intersect(a, (Circle)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Arc a, Line l)
        {
            List<Vector> p = new List<Vector>();
            foreach (var x in Intersect((Circle)a, l))
            {
                if (Container.Contain(a, x, false))
                    p.Add(x);
            }

            return p.ToArray();
        }
        
        public static Vector[] Intersect(Line l, Arc a)
        {
            return Intersect(a, l);
        }

        public static Vector[] Intersect(Section a, Section b)
        {
            List<Vector> l = new List<Vector>();
            // Same two stages: Intersect(Section, Line) forwards to Intersect(Line, Section),
            // filtering by a, then this loop filters by b.
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Arc a, Section b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Section a, Arc b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Circle a, Section b)
        {
            List<Vector> l = new List<Vector>();
            // Overloads are picked by static type, so an Arc held in a Circle variable is treated
            // here as a whole circle.
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Section a, Circle b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Line a, Section b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Section a, Line b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Circle a, Ray b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Ray a, Circle b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Arc a, Ray b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Ray a, Arc b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Line a, Ray b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }
        
        public static Vector[] Intersect(Ray a, Line b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Section a, Ray b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        public static Vector[] Intersect(Ray a, Section b)
        {
            return Intersect(b, a);
        }

        public static Vector[] Intersect(Ray a, Ray b)
        {
            List<Vector> l = new List<Vector>();
            foreach (var x in Intersect(a, (Line)b))
            {
                if (Container.Contain(b, x, false))
                    l.Add(x);
            }

            return l.ToArray();
        }

        /// <summary>
        /// Solves against a circle of radius c.r at the origin, then adds c's centre. p = q*r² - c²
        /// is q times the squared half-chord; r = 1 and line (0, 1, 0) give q = 1, p = 1 and roots
        /// (1, 0), (-1, 0).
        /// </summary>
        private static Vector[] SupportIntersectWithCircleOnZeros(Circle c, Line l)
        {
            //(x-x0)^2+(y-y0)^2-r^2 = 0
            //a*x+b*y+c=0
            
            // x = (b*(-c) +- a*sqrt(a^2*r^2+b^2*r^2-c^2))/(a^2+b^2)
            // y = (a*(-c) -+ b*sqrt(a^2*r^2+b^2*r^2-c^2))/(a^2+b^2)
            
            double q = l.a*l.a+l.b*l.b;
            double p = q*c.r*c.r-l.c*l.c;
            // Near-tangent values are snapped to zero so they yield a single touching point.
            if (Math.Abs(p) < 0.0001f)
                p = 0;
            // No points if the line misses the circle or a and b are both zero.
            if (p < 0 || q == 0)
                return new Vector[0];
            List<Vector> l1 = new List<Vector>();
            double x = (-l.a*l.c + l.b*Math.Sqrt(p))/q;
            double y = (-l.b*l.c - l.a*Math.Sqrt(p))/q;
            l1.Add(new Vector(x, y));
            // Tangent: one point, shifted here since sorting is skipped.
            if (p == 0)
                return new Vector[] {new Vector(x + c.x, y + c.y)};
            x = (-l.a*l.c - l.b*Math.Sqrt(p))/q;
            y = (-l.b*l.c + l.a*Math.Sqrt(p))/q;
            l1.Add(new Vector(x, y));
            Vector[] z = l1.ToArray();
            z = SortAtLine(z, l);
            for (int i = 0; i < z.Length; i++)
                z[i] += new Vector(c.x, c.y);
            return z;
        }

        /**
         * points must have length 2 only,
         * other lengths is wrong.
         *
         * Return [] of points, sortered by Line flag.
         * If flag is equals, return with origin order.
         * If flag is oposity, swap elements in order.
         * If length < 2, return original array without changes.
         */
        public static Vector[] SortAtLine(Vector[] points, Line l)
        {
            if (points.Length < 2)
                return points;
            
            // Line from the second point to the first; its GetFlag differing from l's means the
            // pair runs against l and is swapped. In the example above it is (0, 2, 0), flag true
            // like l, so no swap.
            Line l1 = new Line(points[1], points[0]);
            if (l1.GetFlag() != l.GetFlag())
                points = Swap(points);
            return points;
        }
    }
}
