/*
 * Each test builds points and lines through the shared Build helper, then checks the positions,
 * circles and flags that the scene holds against values worked out by hand. Some of them switch to
 * mode 0 and drag a point to see whether a built point follows it or stays where it is. Every
 * expected radius or end here comes from A, B and C, for example 11.180 = √(5² + 10²), the
 * distance from A to the centre (35,0).
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Menu 8, 10, 11, 12, 13, 14, 15 with A = (30,10), B = (40,10), C = (35,20).
public class ConstructionTests : SceneTest
{
    // Line A,B: centre (35,0), radius 11.180; (32, 10.770) lies on it.
    private static void LineAB() => Build(5, 30, 10, 40, 10);

    /// <summary>
    /// The NotEmpty check is needed because Assert.All passes on an empty list.
    /// </summary>
    private static void Vertical(GameObject line, double x)
    {
        Assert.NotEmpty(LinePoints(line));
        Assert.All(LinePoints(line), p => Near(x, p.x));
    }

    [Fact]
    public void MidpointOfPointsOfASectionAndOfACircle()
    {
        Build(1, 30, 10, 40, 10, 35, 5, 35, 30);
        Build(8, 35, 5, 35, 30, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);
        Build(8, 32, 10.770);
        Build(6, 30, 10, 40, 10);
        Build(8, 41.180, 15);

        // The first four points are the ones given to menu 1, so the rest are the points that were
        // built.
        var made = Points().Skip(4).Select(Position).ToArray();
        Near(35, 12.247, made[0]);
        Near(35, 11.180, made[1]);
        Near(35, 11.180, made[2]);
        Near(30, 10, made[3]);

        Mode(0);
        Drag(35, 30, 35, 45);
        // Dragging the endpoint (35,30) up to (35,45) must carry the first built point from y
        // 12.247 to y 15.
        Near(35, 15, Position(Points()[4]));
    }

    [Fact]
    public void PerpendicularToALine()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        LineAB();
        Build(10, 32, 10.770, 35, 20);
        Build(8, 30, 10, 40, 10);
        Build(10, 32, 10.770, 35, 11.180);

        var lines = Lines();
        Assert.Equal(3, lines.Count);
        Vertical(lines[1], 35);
        // Through the top of the line.
        Vertical(lines[2], 35);
        // The line keeps its own circle.
        var ab = new LobachevskiyFunctions.Line(new Vector(30, 10), new Vector(40, 10));
        ab.GetPerpendicular(new Vector(35, 20));
        Near(11.180, ab.arc.r);
    }

    [Fact]
    public void PerpendicularBisector()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(11, 30, 10, 35, 20, 30, 10, 40, 10);

        var lines = Lines();
        OnCircle(lines[0], 25, 0, 15.811);
        // Of two points at one height.
        Vertical(lines[1], 35);
    }

    [Fact]
    public void IntersectionGivesBothPointsThatCannotMove()
    {
        Build(1, 30, 10, 40, 10, 35, 5, 35, 20);
        LineAB();
        Build(5, 35, 5, 35, 20);
        Build(6, 30, 10, 40, 10);
        Build(12, 32, 10.770, 35, 15, 41.180, 15, 35, 17);

        // All four built points must be fixed, and the drag below must leave the one at (35,25) in
        // place.
        var made = Points().Skip(4).ToArray();
        Assert.Equal(4, made.Length);
        Near(35, 11.180, Position(made[0]));
        Near(35, 11.180, Position(made[1]));
        Near(35, 25, Position(made[2]));
        Near(35, 5, Position(made[3]));
        Assert.All(made, p => Assert.Equal(CanMove.not, DataOf(p).canMove));

        Mode(0);
        Drag(35, 25, 50, 25);
        Near(35, 25, Position(Points()[6]));
    }

    [Fact]
    public void LimitLinesThroughAPoint()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        LineAB();
        Build(13, 32, 10.770, 35, 20);

        // Skip(1) drops line A,B itself.
        var lines = Lines().Skip(1).ToArray();
        OnCircle(lines[0], 47.298, 0, 23.479);
        OnCircle(lines[1], 22.702, 0, 23.479);
        // The ends sit at 35 ∓ 11.180, where the circle of A,B meets y = 0, and the two centres
        // lie 12.298 either side of x = 35.
        Near(23.820, 0, new Vector(LinePoints(lines[0]).Last()));
        Near(46.180, 0, new Vector(LinePoints(lines[1]).First()));
    }

    [Fact]
    public void ReflectionInALine()
    {
        Build(1, 30, 10, 40, 10, 35, 20, 35, 5);
        LineAB();
        Build(5, 35, 5, 35, 20);
        Build(14, 32, 10.770, 35, 20, 35, 15, 30, 10);

        var made = Points().Skip(4).ToArray();
        Near(35, 6.25, Position(made[0]));
        Near(40, 10, Position(made[1]));
    }

    [Fact]
    public void BisectorsOfTwoLines()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        LineAB();
        Build(5, 40, 10, 35, 20);
        Build(15, 32, 10.770, 37.5, 16.010);

        // The first two lines are the ones given to menu 5.
        var lines = Lines().Skip(2).ToArray();
        OnCircle(lines[0], 48.471, 0, 13.106);
        OnCircle(lines[1], 28.195, 0, 15.471);
    }
}
