/*
 * Represents hyperbolic figures in the upper half-plane by the Euclidean shapes that draw them,
 * and answers geometric questions through those shapes. Each Line keeps both a vertical Euclidean
 * line and a Euclidean arc built from its two points, and IsVertical decides which one every
 * operation uses. Ray and Section add matching partial shapes. Intersector sends each pair of
 * figures to the matching EvklidFunctions intersection and filters the result through Check.
 * Perpendiculars, bisectors and midpoints build new Lines from those intersections, and unary
 * minus reverses a line's orientation by swapping its points.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LobachevskiyFunctions
{
    /// <summary>
    /// Hyperbolic arc drawn as a Euclidean arc. base(center, point1) passes the center through
    /// GetEvklidCenterOfCircle, so the inherited center is already the Euclidean one, and the inner
    /// arc is built around it from point1 to point2.
    /// </summary>
    public class Arc : Circle
    {
        public Vector point1, point2;
        public EvklidFunctions.Arc arc;

        public Arc(Vector center, Vector point1, Vector point2) : base(center, point1)
        {
            this.point1 = point1;
            this.point2 = point2;
            this.arc = new EvklidFunctions.Arc(this.center, point1, point2);
        }

        public override string ToString()
        {
            return $"Arc center on {center} with r={r}, points = {point1}, {point2}";
        }
    }
    /// <summary>
    /// Hyperbolic circle stored as a Euclidean circle: center and r hold the Euclidean center and
    /// radius, and the inner circle is what every intersection uses.
    /// </summary>
    public class Circle : LobachevskiyObject
    {
        public Vector center;
        public double r;
        public EvklidFunctions.Circle circle;
        public Circle(Vector center, double radius)
        {
            this.circle = new EvklidFunctions.Circle(center, radius);
            this.center = center;
            this.r = radius;
        }

        /// <summary>
        /// Builds the circle from a hyperbolic center and a point on it. GetEvklidCenterOfCircle
        /// gives the Euclidean center, and the radius is the Euclidean distance from that center to
        /// point, so point lies on the drawn circle.
        /// </summary>
        public Circle(Vector center, Vector point): this(
            DrawerLobachevskiy.GetEvklidCenterOfCircle(center, point),
            System.Math.Sqrt(System.Math.Pow((DrawerLobachevskiy.GetEvklidCenterOfCircle(center, point) - point).x, 2) + System.Math.Pow((DrawerLobachevskiy.GetEvklidCenterOfCircle(center, point) - point).y, 2)))
        {

        }

        public override string ToString()
        {
            return string.Format("Circle center on {0} with r={1}", center, r);
        }
    }
    public class LobachevskiyObject
    {
        public LobachevskiyObject() { }
    }
    /// <summary>
    /// Every overload returns what Check leaves, so callers get either no points or at least two,
    /// because a single hit is repeated.
    /// </summary>
    public static class Intersector
    {
        /// <summary>
        /// Keeps only the points that pass DrawerEvklid.IsNormal(i, true). A lone survivor is added
        /// twice, so a single crossing still yields two entries. GetBisectors relies on this when
        /// it indexes [0] and tests Length &lt; 2. Empty input, or input with no survivors, gives
        /// an empty array.
        /// </summary>
        public static Vector[] Check(Vector[] ans)
        {
            List<Vector> realAns = new List<Vector>();
            foreach (Vector i in ans)
            {
                if (DrawerEvklid.IsNormal(i, true))
                {
                    realAns.Add(i);
                }
            }
            if (realAns.Count == 1)
            {
                realAns.Add(realAns[0]);
            }
            return realAns.ToArray();
        }
        /// <summary>
        /// A vertical hyperbolic line is the Euclidean vertical line, and any other is its
        /// Euclidean arc. Each side is replaced by the shape its IsVertical selects before the
        /// Euclidean intersection runs.
        /// </summary>
        public static Vector[] Intersect(Line a, Line b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.line, b.line));
                }
                else
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.line, b.arc));
                }
            }
            else
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.line));
                }
                else
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.arc));
                }
            }
        }
        /// <summary>
        /// Hyperbolic circles are Euclidean circles, so no vertical case split is needed.
        /// </summary>
        public static Vector[] Intersect(Circle a, Circle b)
        {
            return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.circle));
        }
        public static Vector[] Intersect(Circle a, Line b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.line));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.arc));
        }
        /// <summary>
        /// The mirrored overloads swap their arguments, so each pair of types has a single
        /// implementation.
        /// </summary>
        public static Vector[] Intersect(Line a, Circle b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Circle a, Arc b)
        {
            return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.arc));
        }
        public static Vector[] Intersect(Arc a, Circle b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Arc a, Arc b)
        {
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.arc));
        }
        public static Vector[] Intersect(Arc a, Line b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.line));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.arc));
        }
        public static Vector[] Intersect(Line a, Arc b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Sections use their vertical Euclidean section or their sectionArc, so the bounded shape
        /// limits the answer, not the whole line.
        /// </summary>
        public static Vector[] Intersect(Section a, Section b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.section, b.section));
                }
                return Check(EvklidFunctions.Intersector.Intersect(a.section, b.sectionArc));
            }
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.sectionArc, b.section));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.sectionArc, b.sectionArc));
        }
        public static Vector[] Intersect(Arc a, Section b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.section));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.sectionArc));
        }
        public static Vector[] Intersect(Section a, Arc b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Circle a, Section b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.section));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.sectionArc));
        }
        public static Vector[] Intersect(Section a, Circle b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Line a, Section b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.line, b.section));
                }
                return Check(EvklidFunctions.Intersector.Intersect(a.line, b.sectionArc));
            }
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.section));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.sectionArc));
        }
        public static Vector[] Intersect(Section a, Line b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Rays likewise use ray when vertical and rayArc otherwise.
        /// </summary>
        public static Vector[] Intersect(Circle a, Ray b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.ray));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.circle, b.rayArc));
        }
        public static Vector[] Intersect(Ray a, Circle b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Arc a, Ray b)
        {
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.ray));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.rayArc));
        }
        public static Vector[] Intersect(Ray a, Arc b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Line a, Ray b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.line, b.ray));
                }
                return Check(EvklidFunctions.Intersector.Intersect(a.line, b.rayArc));
            }
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.ray));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.arc, b.rayArc));
        }
        public static Vector[] Intersect(Ray a, Line b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Section a, Ray b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.section, b.ray));
                }
                return Check(EvklidFunctions.Intersector.Intersect(a.section, b.rayArc));
            }
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.sectionArc, b.ray));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.sectionArc, b.rayArc));
        }
        public static Vector[] Intersect(Ray a, Section b)
        {
            return Intersect(b, a);
        }
        public static Vector[] Intersect(Ray a, Ray b)
        {
            if (a.IsVertical())
            {
                if (b.IsVertical())
                {
                    return Check(EvklidFunctions.Intersector.Intersect(a.ray, b.ray));
                }
                return Check(EvklidFunctions.Intersector.Intersect(a.ray, b.rayArc));
            }
            if (b.IsVertical())
            {
                return Check(EvklidFunctions.Intersector.Intersect(a.rayArc, b.ray));
            }
            return Check(EvklidFunctions.Intersector.Intersect(a.rayArc, b.rayArc));
        }
    }
    /// <summary>
    /// Hyperbolic line through a and b, oriented from a to b. Both Euclidean forms are always
    /// built, and IsVertical chooses which one is meaningful.
    /// </summary>
    public class Line : LobachevskiyObject
    {
        public Vector a;
        public Vector b;
        public EvklidFunctions.Arc arc;
        public EvklidFunctions.Line line;

        public Line(Vector a, Vector b)
        {
            this.a = a;
            this.b = b;
            // Both branches describe x = a.x as coefficients of a·x + b·y + c = 0, the form
            // Container.Contain reads; the sign records direction. For example, a=(2,1), b=(2,3)
            // gives (-1, 0, 2), and the swapped points give (1, 0, -2). Equal heights take the
            // second branch.
            if (a.y < b.y)
            {
                line = new EvklidFunctions.Line(-1, 0, a.x);
            }
            else
            {
                line = new EvklidFunctions.Line(1, 0, -a.x);
            }
            arc = DrawerLobachevskiy.GetArcFromLine(a, b);
        }

        public override string ToString()
        {
            return string.Format("LobLine {0}\n{1}\n", a, b);
        }

        public bool IsVertical()
        {
            return DrawerLobachevskiy.IsVertical(a, b);
        }

        /// <summary>
        /// Reverses orientation by rebuilding from swapped points, which recomputes the sign of
        /// line and rebuilds arc. Perpendicular and bisector code negates its results this way to
        /// set their direction.
        /// </summary>
        public static Line operator -(Line x)
        {
            return new Line(x.b, x.a);
        }
        /// <summary>
        /// Orientation flag taken from whichever Euclidean form IsVertical selects.
        /// </summary>
        public bool GetFlag()
        {
            if (IsVertical())
            {
                return line.GetFlag();
            }
            return arc.flag;
        }

        /// <summary>
        /// Hyperbolic reflection in this line: Euclidean inversion in the arc's circle, or mirror
        /// reflection in the vertical line.
        /// </summary>
        public Vector Simmetry(Vector pt)
        {
            if (!IsVertical())
            {
                return arc.Inverse(pt);
            }
            return line.Symmetry(pt);
        }

        /// <summary>
        /// Returns the hyperbolic line through c that crosses this one at right angles, oriented
        /// according to this line's flag.
        /// </summary>
        public Line GetPerpendicular(Vector c)
        {
            if (IsVertical())
            {
                // Lines perpendicular to a vertical line are circles centered where it meets
                // Line.Base, and baseCircle is the one through c.
                EvklidFunctions.Circle baseCircle = new EvklidFunctions.Circle(
                    EvklidFunctions.Intersector.Intersect(line, EvklidFunctions.Line.Base)[0],
                    c);
                // x is the circle's left end at the center's height, and dx equals -r/2, so
                // onCircle is (center.x - r/2, r·√3/2), a second point on the same circle. For
                // example, center (0,0) and r=2 give x=-2, dx=-1 and onCircle (-1, √3).
                double x = baseCircle.x - baseCircle.r;
                double dx = (x - baseCircle.x) / 2f;
                Vector onCircle = new Vector((baseCircle.x + x) / 2f, System.Math.Sqrt(baseCircle.r * baseCircle.r - dx * dx));
                Line ans = new Line(c, onCircle);
                // The result is negated when exactly one of these holds: this line's flag is set,
                // or c shares a vertical with a or b.
                if (line.GetFlag() ^ (new Line(a, c).IsVertical() || new Line(b, c).IsVertical()))
                {
                    return -ans;
                }
                return ans;
            }
            else
            {
                // A circle through c and its inverse in the arc's circle meets that circle at
                // right angles. circ's radius is set to r² over the Size(true) of the center–c
                // section, and the line through the center and c is intersected with it. The swap
                // puts a point with non-negative y first, and that point becomes the answer's
                // second point below.
                EvklidFunctions.Circle circ = new EvklidFunctions.Circle(arc.Center, arc.r);
                EvklidFunctions.Section dynamicCircleCenter = new EvklidFunctions.Section(arc.Center, c);
                circ.r = (circ.r * circ.r) / dynamicCircleCenter.Size(true);
                Vector[] temp = EvklidFunctions.Intersector.Intersect((EvklidFunctions.Line)dynamicCircleCenter, circ);
                if (temp[0].y < 0)
                {
                    (temp[0], temp[1]) = (temp[1], temp[0]);
                }
                Line ans;
                // When temp[0] coincides with c, c lies on the arc's own circle and has no
                // distinct partner. The perpendicular is then the circle centered where the
                // tangent at c meets Line.Base.
                if (DrawerEvklid.IsSmall(temp[0] - c))
                {
                    Vector baseCircleCenter;
                    // At the top of the arc the tangent is level and never meets Line.Base, so
                    // the intersection is empty: the perpendicular is then the vertical through c.
                    try
                    {
                        baseCircleCenter = EvklidFunctions.Intersector.Intersect(arc.GetTangentWhenOnCircle(temp[0]), EvklidFunctions.Line.Base)[0];
                    }
                    catch
                    {
                        ans = new Line(c, new Vector(c.x, 2 * c.y));
                        return arc.flag ? -ans : ans;
                    }
                    EvklidFunctions.Circle baseCircle = new EvklidFunctions.Circle(baseCircleCenter, c);
                    // The top of baseCircle serves as the second point. If the top is c itself, the
                    // 120-degree point used for vertical lines is taken instead.
                    Vector baseCircleTop = new Vector(baseCircle.x, baseCircle.r);

                    if (!DrawerEvklid.IsSmall(baseCircleTop - c))
                    {
                        ans = new Line(c, baseCircleTop);
                    }
                    else
                    {
                        double x = baseCircle.x - baseCircle.r;
                        double dx = (x - baseCircle.x) / 2f;
                        Vector onCircle = new Vector((baseCircle.x + x) / 2f, System.Math.Sqrt(baseCircle.r * baseCircle.r - dx * dx));
                        ans = new Line(c, onCircle);

                    }
                }
                else
                {
                    ans = new Line(c, temp[0]);
                    // A negative power of c with respect to the arc's circle means c is inside it,
                    // and the answer is then reversed.
                    if ((c.x - arc.x) * (c.x - arc.x) +
                        (c.y - arc.y) * (c.y - arc.y) -
                        arc.r * arc.r < 0)
                    {
                        ans = -ans;
                    }
                }
                // A set arc.flag reverses the result once more, so the two adjustments combine.
                if (arc.flag)
                {
                    ans = -ans;
                }
                return ans;
            }
        }

        /// <summary>
        /// Finds the bisectors of the two angles where the lines cross. It draws a hyperbolic
        /// circle around the first crossing p through p + (1, 1), then takes one point where it
        /// meets this line and both points where it meets other. All three are equally far from p,
        /// so the perpendicular bisectors of the sections from center to a and from center to b
        /// bisect the two supplementary angles. Both are negated before return.
        /// </summary>
        public Line[] GetBisectors(Line other)
        {
            Vector[] intersection = Intersector.Intersect(this, other);
            // Throws NotFiniteNumberException when the lines do not meet.
            if (intersection.Length == 0)
            {
                throw new System.NotFiniteNumberException("Прямые не пересекаются");
            }
            Vector p = intersection[0];
            Circle c = new Circle(p, p + new Vector(1, 1));
            Vector center = Intersector.Intersect(c, this)[0];
            Vector[] ab = Intersector.Intersect(other, c);
            // Because Check repeats single hits, fewer than two points here means other does not
            // cross the circle at all.
            if (ab.Length < 2)
            {
                throw new System.NotFiniteNumberException("Биссектрисс нет");
            }
            var a = ab[0];
            var b = ab[1];
            Section ca = new Section(center, a);
            Section cb = new Section(center, b);
            return new Line[] { -ca.GetMiddlePerpendicular(), -cb.GetMiddlePerpendicular() };
        }
        /// <summary>
        /// Direction angle at point: the vertical line's own angle, or the angle of the arc's
        /// tangent there, whose direction follows the arc's flag.
        /// </summary>
        public double GetAngleFromGorizont(Vector point)
        {
            if (IsVertical())
            {
                return line.GetAngle();
            }
            return arc.GetTangentWhenOnCircle(point).GetAngle();
        }

        /// <summary>
        /// Signed angle at the first crossing, taken as the difference of the two direction angles
        /// and wrapped into [-π, π). For example, 3.5 - (-3.0) = 6.5 becomes 6.5 - 2π ≈ 0.22.
        /// Returns NaN when the lines do not cross.
        /// </summary>
        public double GetAngleFromLine(Line other)
        {
            Vector[] point = Intersector.Intersect(this, other);
            if (point.Length == 0)
            {
                return double.NaN;
            }
            Vector p = point[0];
            double ans = GetAngleFromGorizont(p) - other.GetAngleFromGorizont(p);
            while (ans >= System.Math.PI)
            {
                ans -= 2f * System.Math.PI;
            }
            while (ans < -System.Math.PI)
            {
                ans += 2f * System.Math.PI;
            }
            return ans;
        }
        public double GetAbsAngleFromLine(Line other)
        {
            // Only the magnitude is kept, so orientation is ignored; NaN passes through unchanged.
            return System.Math.Abs(GetAngleFromLine(other));
        }
    }
    /// <summary>
    /// Hyperbolic ray that starts at point1 and heads toward point2.
    /// </summary>
    public class Ray : Line
    {
        public EvklidFunctions.Arc rayArc;
        public EvklidFunctions.Ray ray;
        public Ray(Vector point1, Vector point2) : base(point1, point2)
        {
            // The vertical form is a Euclidean ray from point1 straight up or down toward point2's
            // height. Equal heights go down.
            if (point2.y > point1.y)
            {
                ray = new EvklidFunctions.Ray(point1, point1 + new Vector(0, 1));
            }
            else
            {
                ray = new EvklidFunctions.Ray(point1, point1 + new Vector(0, -1));
            }
            Vector lineCenter = DrawerLobachevskiy.GetLineCenter(point1, point2);
            // Arcs cover increasing angle from rad1 to rad2. When point2 is to the right, the arc
            // runs from the line's right end point to point1; otherwise it runs from point1 to the
            // left end point, so the part through point2 is kept. The flag is copied from
            // GetCircleFromLine.
            if (point1.x < point2.x)
            {
                rayArc = new EvklidFunctions.Arc(lineCenter, DrawerLobachevskiy.GetRightPointOfLine(point1, point2), point1) { flag = DrawerLobachevskiy.GetCircleFromLine(point1, point2).flag };
            }
            else
            {
                rayArc = new EvklidFunctions.Arc(lineCenter, point1, DrawerLobachevskiy.GetLeftPointOfLine(point1, point2)) { flag = DrawerLobachevskiy.GetCircleFromLine(point1, point2).flag };
            }
        }
        public override string ToString()
        {
            return string.Format("LobRay {0}\n{1}\n", a, b);
        }
    }
    public class Section : Line
    {
        public EvklidFunctions.Arc sectionArc;
        public EvklidFunctions.Section section;
        public Section(Vector point1, Vector point2) : base(point1, point2)
        {
            // The vertical form runs from point1 to point1's x at point2's height, which is the
            // segment between the points when both share an x.
            section = new EvklidFunctions.Section(point1, new Vector(point1.x, point2.y));
            Vector lineCenter = DrawerLobachevskiy.GetLineCenter(point1, point2);
            // The arc always starts at the right point, so increasing angle sweeps the upper arc
            // between the points. For example, point1 = (-1, 1) and point2 = (1, 1) around (0,0)
            // start at point2, at π/4, and end at 3π/4.
            if (point1.x < point2.x)
            {
                sectionArc = new EvklidFunctions.Arc(lineCenter, point2, point1) { flag = DrawerLobachevskiy.GetCircleFromLine(point1, point2).flag };
            }
            else
            {
                sectionArc = new EvklidFunctions.Arc(lineCenter, point1, point2) { flag = DrawerLobachevskiy.GetCircleFromLine(point1, point2).flag };
            }
        }

        public override string ToString()
        {
            return string.Format("LobSection {0}\n{1}\n", a, b);
        }

        /// <summary>
        /// Hyperbolic perpendicular bisector: the perpendicular through the hyperbolic midpoint.
        /// </summary>
        public Line GetMiddlePerpendicular()
        {
            return GetPerpendicular(GetMiddle());
        }
        public Vector GetMiddle()
        {
            if (IsVertical())
            {
                // Distance along a vertical is ln(y2/y1), so the midpoint height is the geometric
                // mean of the end heights. For example, heights 1 and 4 give 2, which is ln 2 from
                // each end.
                return new Vector(a.x, System.Math.Sqrt(a.y * b.y));
            }
            // Otherwise the tangents to the Euclidean circle at a and b meet at intersection, and
            // the midpoint is taken on the circle straight above it: y = √(R² − (x − cx)²), where
            // the GetRadius(..., false) value serves as R².
            EvklidFunctions.Circle father = new Line(a, b).arc;
            EvklidFunctions.Line l1 = new EvklidFunctions.Line(father.Center, a).GetPerpendicular(a);
            EvklidFunctions.Line l2 = new EvklidFunctions.Line(father.Center, b).GetPerpendicular(b);
            Vector intersection = EvklidFunctions.Intersector.Intersect(l1, l2)[0];
            double xMinusX = intersection.x - father.Center.x;
            double c2minusx2 = DrawerEvklid.GetRadius(father.Center, a, false) - xMinusX * xMinusX;
            // A negative value means the vertical through intersection misses the circle, and the
            // method throws with the inputs in the message.
            if (c2minusx2 < 0)
            {
                throw new System.NotFiniteNumberException(string.Format("Середина отрезка между {0:0.0000} и {1:0.0000} дала сбой. Параметры: центр:{2:0.0000} касательные {3} {4} И их пересечение {5:0.0000}", a, b, father.Center, l1, l2, intersection));
            }
            return new Vector(intersection.x,
                System.Math.Sqrt(c2minusx2));
        }
        /// <summary>
        /// Hyperbolic distance 2·ln((|a − b| + |a − b'|) / (2√(a.y·b.y))), where b' is b mirrored
        /// in the x-axis. For example, a=(0,1) and b=(0,4) give (3 + 5)/(2·2) = 2, and a size of
        /// 2 ln 2 = ln 4.
        /// </summary>
        public double Size()
        {
            double dxSquared = (a.x - b.x) * (a.x - b.x);
            double dySquared = (a.y - b.y) * (a.y - b.y);
            double ySumSquared = (a.y + b.y) * (a.y + b.y);
            double meanY = System.Math.Sqrt(a.y * b.y);
            double u = (System.Math.Sqrt(dxSquared + dySquared) + System.Math.Sqrt(dxSquared + ySumSquared)) / (2 * meanY);
            return 2f * System.Math.Log(u);
        }
    }
}
