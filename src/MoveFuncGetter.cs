/*
 * Builds snapping functions that move any point onto a figure. Each MoveDelegat projects its
 * argument onto a circle, arc, line, segment or ray. For the bounded figures, the result is
 * clamped to an endpoint when the projection falls outside the figure.
 */
using EvklidFunctions;

public static class MoveFuncGetter
{
    public static MoveDelegat Attach(Circle c)
    {
        return (Vector x) =>
        {
            // Projects along the ray from the center through x, giving the circle point in the
            // direction of x.
            Ray r = new Ray(c.Center, x);
            return Intersector.Intersect(c, r)[0];
        };
    }

    public static MoveDelegat Attach(Arc a)
    {
        MoveDelegat AttachToCircle = Attach(a as Circle);
        return (Vector x) =>
        {
            Vector circlePoint = AttachToCircle(x);
            if (Container.Contain(a, circlePoint, false))
            {
                return circlePoint;
            }
            Ray r = new Ray(a.Center, x);
            Vector intersection = Intersector.Intersect(a as Circle, r)[0];
            Vector end2 = AttachToCircle(a.point2);
            // Outside the arc, returns whichever is closer to the radial projection of x: point1,
            // or the circle projection of point2.
            if ((intersection - a.point1).Size() < (intersection - end2).Size())
            {
                return a.point1;
            }
            return end2;
        };
    }

    public static MoveDelegat Attach(Line l)
    {
        return (Vector x) =>
        {
            // Returns the foot of the perpendicular dropped from x onto the line.
            return Intersector.Intersect(l, l.GetPerpendicular(x))[0];
        };
    }

    public static MoveDelegat Attach(Section s)
    {
        MoveDelegat AttachToLine = Attach(s as Line);
        return (Vector x) =>
        {
            Vector LinePoint = AttachToLine(x);
            if (Container.Contain(s, LinePoint, false))
            {
                return LinePoint;
            }
            // Off the segment, the nearer endpoint wins; a projection beyond finish returns
            // finish.
            if ((LinePoint - s.start).Size() < (LinePoint - s.finish).Size())
            {
                return s.start;
            }
            return s.finish;
        };
    }

    public static MoveDelegat Attach(Ray r)
    {
        MoveDelegat AttachToLine = Attach(r as Line);
        return (Vector x) =>
        {
            Vector LinePoint = AttachToLine(x);
            if (Container.Contain(r, LinePoint, false))
            {
                return LinePoint;
            }
            // Off the ray, start is returned.
            return r.start;
        };
    }
}
