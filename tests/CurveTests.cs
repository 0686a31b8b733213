/*
 * Checks the curve-making menu modes by pressing a mode button and clicking world points through
 * SceneTest, then reading the shown figures back from the scene. Lines and arcs are checked as
 * drawn polylines: every vertex must lie on an expected Euclidean circle, and the first and last
 * vertices fix where the figure starts and ends. ABC first makes A, B and C as points so that
 * later clicks land on them and pick them as sources.
 */
using System;
using System.Linq;
using Xunit;

// Menu 0, 1, 2, 3, 4, 5, 6, 7, 9 with A = (30,10), B = (40,10), C = (35,20).
public class CurveTests : SceneTest
{
    private static void ABC()
    {
        // Mode 1 makes a point at each empty place clicked, so this leaves the three points A, B
        // and C for the later modes to pick.
        Build(1, 30, 10, 40, 10, 35, 20);
    }

    [Fact]
    public void PointIsMadeOnAnEmptyPlaceOnly()
    {
        // Then once more on the point, and once on the menu panel (top left).
        Build(1, 30, 10, 30, 10, 10, 30);

        // Only the first click makes a point: the second lands on that point and the third on the
        // menu panel, so Single holds.
        var point = Assert.Single(Points());
        Near(30, 10, DataOf(point).standardPoints[0]);
        Near(30, 10, Position(point));
        Assert.Equal(CanMove.yes, DataOf(point).canMove);
    }

    [Fact]
    public void RayRunsFromItsStartThroughTheSecondPointToTheEnd()
    {
        ABC();
        Build(4, 30, 10, 35, 20);

        var ray = Assert.Single(Lines());
        // The drawn circle has its centre on y = 0: (30 − 62.5)² + 10² = 1156.25 = 34.004², and C
        // at (35,20) gives the same sum.
        OnCircle(ray, 62.5, 0, 34.004);
        var points = LinePoints(ray);
        // The first vertex is where that circle meets y = 0 on the side away from A, 62.5 + 34.004
        // = 96.504, and the last vertex is the start A.
        Near(96.504, 0, new Vector(points.First()));
        Near(30, 10, new Vector(points.Last()));
    }

    [Fact]
    public void LineIsTheWholeSemicircle()
    {
        ABC();
        Build(5, 40, 10, 35, 20);

        var line = Assert.Single(Lines());
        OnCircle(line, 7.5, 0, 34.004);
        var points = LinePoints(line);
        // The two ends are where the circle centred at 7.5 meets y = 0, at 7.5 ± 34.004.
        Near(41.504, 0, new Vector(points.First()));
        Near(-26.504, 0, new Vector(points.Last()));
    }

    [Fact]
    public void CircleByCentreAndPoint()
    {
        ABC();
        Build(6, 30, 10, 40, 10);

        var circle = Assert.Single(Lines());
        // A is the centre of the figure but not of the drawn circle, whose Euclidean centre sits
        // above it at (30,15); B lies on it since 10² + 5² = 125 = 11.180².
        OnCircle(circle, 30, 15, 11.180);
        Near(30, 10, DataOf(circle).standardPoints[0]);
        Near(40, 10, DataOf(circle).standardPoints[1]);
    }

    [Fact]
    public void CircleThroughThreePoints()
    {
        ABC();
        Build(7, 30, 10, 40, 10, 35, 20);

        var circle = Assert.Single(Lines());
        // A and B give 5² + 3.75² = 39.0625 = 6.25², and C lies 6.25 straight above the centre.
        OnCircle(circle, 35, 13.75, 6.25);
        Near(35, 12.247, DataOf(circle).standardPoints[0]);
    }

    [Fact]
    public void ArcGoesCounterClockwiseFromTheSecondPointToTheThirdsDirection()
    {
        ABC();
        Build(9, 30, 10, 40, 10, 35, 20);

        var arc = Assert.Single(Lines());
        // The arc lies on the same circle that mode 6 draws about A through B.
        OnCircle(arc, 30, 15, 11.180);
        var points = LinePoints(arc);
        Near(40, 10, new Vector(points.First()));
        Near(37.906, 22.906, new Vector(points.Last()));
        var angles = points.Select(p => Math.Atan2(p.y - 15, p.x - 30)).ToArray();
        // Angles are taken about (30,15): B sits at atan2(−5, 10) ≈ −0.464 and the end at
        // atan2(7.906, 7.906) ≈ 0.785.
        Assert.All(angles, a => Assert.InRange(a, -0.47, 0.79));
        // Strictly rising angles show that the vertices run counter-clockwise without turning
        // back.
        Assert.True(angles.Zip(angles.Skip(1)).All(p => p.Second > p.First));
    }

    [Fact]
    public void MovingAPointMovesWhatIsBuiltOnIt()
    {
        Build(1, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);
        Build(8, 30, 10, 40, 10);
        Mode(0);
        // The drag starts on the midpoint (35,11.180), the top of the section's semicircle, which
        // is the third point.
        Drag(35, 11.180, 35, 20);
        // The midpoint cannot be moved.
        Near(35, 11.180, Position(Points()[2]));
        Drag(30, 10, 25, 15);

        var points = Points();
        Near(25, 15, Position(points[0]));
        Near(25, 15, DataOf(points[0]).standardPoints[0]);
        // With A at (25,15) the section is redrawn on a circle centred on y = 0: (25 − 28.333)² +
        // 15² ≈ 236.1 ≈ 15.366², and B gives the same.
        OnCircle(Assert.Single(Lines()), 28.333, 0, 15.366);
    }

    [Fact]
    public void DeletingAPointDeletesWhatIsBuiltOnIt()
    {
        Build(1, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);
        // Mode 2 deletes the clicked point A, the section built on A goes with it, and only B is
        // left.
        Build(2, 30, 10);

        var point = Assert.Single(Points());
        Near(40, 10, Position(point));
        Assert.Empty(Lines());
    }
}
