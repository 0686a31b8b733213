/*
 * Holds a line as a*x + b*y + c = 0 and derives perpendiculars, parallels, reflections, bisectors
 * and angles from those coefficients.
 */
using System;

namespace EvklidFunctions
{
    public class Line : EvklidObject
    {
        //ax+by+c=0
        public double a, b, c;

        public Line(double a, double b, double c)
        {
            this.a = a;
            this.b = b;
            this.c = c;
        }

        /// <summary>
        /// Coefficients come from the two points' cross product; (0,0) to (1,0) gives (0, 1, 0),
        /// and swapping the points negates all three.
        /// </summary>
        public Line(Vector a, Vector b) : this(a.y - b.y, b.x - a.x, a.x * b.y - a.y * b.x)
        {
        }

        /// <summary>
        /// Orientation bit from the sign of b, or of a for vertical lines; negating the
        /// coefficients flips it unless a and b are both zero.
        /// </summary>
        public bool GetFlag()
        {
            return b != 0 ? b >= 0 : a >= 0;
        }

        public Line GetPerpendicular(Vector point)
        {
            return new Line(-b, a, b * point.x - a * point.y);
        }

        public override string ToString()
        {
            return $"Line {a}*x + {b}*y + {c}";
        }
        
        public static Line Base
        {
            get
            {
                return new Line(0, 1, 0);
            }
        }

        public Line GetParalelLine(Vector point) {
            return new Line(a, b, -a*point.x - b*point.y);
        }
        
        /// <summary>
        /// Reflects by doubling the foot of the perpendicular from point: 2*foot - point.
        /// </summary>
        public Vector Symmetry(Vector point) {
            Vector pmain = Intersector.Intersect(GetPerpendicular(point), this)[0];
            return new Vector(pmain.x*2 - point.x, pmain.y*2-point.y);
        }
        
        /// <summary>
        /// Averages the two direction angles, each Atan2(a, -b) of direction (-b, a), and builds
        /// both bisectors through the intersection point; no intersection raises
        /// NotFiniteNumberException.
        /// </summary>
        public Line[] GetBisectors(Line other)
        {
            //returns two bisectors, the second is perpendicular to the first
            double angle = Math.Atan2(a, -b),
                angle1 = (Math.Atan2(other.a, -other.b) + angle) / 2;
            Vector[] intersection = Intersector.Intersect(other, this);
            if (intersection.Length == 0)
            {
                throw new NotFiniteNumberException("Прямые не пересекаются");
            }
            return new Line[]
            {
                DrawerEvklid.GetLineWithAngleFromGorizontWithOrder(angle1,
                    intersection[0]),
                DrawerEvklid.GetLineWithAngleFromGorizontWithOrder(angle1 + Math.PI*0.5,
                    intersection[0])
            };
        }

        public static Line operator -(Line x)
        {
            return new Line(-x.a, -x.b, -x.c);
        }

        public double GetAngle() {
            double angle = Math.Atan2(a, -b);
            // For vertical lines the angle is moved by π, e.g. a = 1, b = 0 gives π/2 from Atan2
            // and -π/2 after the branch.
            if (b == 0)
            {
                if (angle > 0)
                    angle -= Math.PI;
                else
                    angle += Math.PI;
            }

            return angle;
        }
        
    }
}
