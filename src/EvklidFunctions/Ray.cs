/*
 * A line through two points that also keeps the first point as start and the offset from it to the
 * second as direction.
 */
namespace EvklidFunctions
{
    public class Ray : Line
    {
        public Vector start;
        public Vector direction;
        public Ray(Vector point1, Vector point2) : base(point1, point2)
        {
            start = point1;
            direction = point2 - point1;
        }

        public override string ToString()
        {
            return $"Ray({a}x + {b}y + {c} = 0) with start = {start} direction = {direction}";
        }
    }
}
