/*
 * A line through two points that keeps both as end points and adds midpoint, perpendicular
 * bisector and length helpers.
 */
using System;

namespace EvklidFunctions
{
    public class Section : Line
    {
        public Vector start, finish;

        public Section(Vector point1, Vector point2) : base(point1, point2)
        {
            start = point1;
            finish = point2;
        }

        public Vector GetMiddle()
        {
            return new Vector((start.x + finish.x) / 2, (start.y + finish.y) / 2);
        }

        public Line GetMiddlePerpendicular()
        {
            return GetPerpendicular(GetMiddle());
        }

        /// <summary>
        /// Without the square root it returns the squared length: start (0,0) and finish (3,4) give
        /// 25 rather than 5.
        /// </summary>
        public double Size(bool doSqrt = true)
        {
            Vector diff = finish - start;
            double s = diff.x * diff.x + diff.y * diff.y;
            if (doSqrt)
                return Math.Sqrt(s);
            else
                return s;
        }
    }
}
