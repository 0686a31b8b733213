/*
 * Checks rules shared by every construction: a repeated click on one source counts once, the
 * sources of an unordered mode can be clicked in any order, and a figure that cannot be drawn is
 * cleared and is drawn again once its inputs allow it.
 */
using System.Linq;
using Xunit;

// The rules that every construction rests on: how sources are picked and how a figure fails and comes back.
public class RulesTests : SceneTest
{
    [Fact]
    public void TheSamePointTwiceCountsOnce()
    {
        Build(1, 30, 10, 40, 10);
        // Clicking A twice still leaves A and B as the two sources, so the section A–B is made.
        Build(3, 30, 10, 30, 10, 40, 10);

        OnCircle(Assert.Single(Lines()), 35, 0, 11.180);
    }

    [Fact]
    public void SourcesOfAnUnorderedModeMayComeInAnyOrder()
    {
        Build(1, 30, 10, 40, 10, 35, 20);
        Build(5, 30, 10, 40, 10);
        // (32,10.770) lies on the line A–B, so modes 10 and 14 get the point C first and the line
        // second.
        Build(10, 35, 20, 32, 10.770);
        Build(14, 35, 20, 32, 10.770);

        Assert.All(LinePoints(Lines()[1]), p => Near(35, p.x));
        Near(35, 6.25, Position(Points()[3]));
    }

    [Fact]
    public void AFigureThatCannotBeDrawnIsClearedAndComesBack()
    {
        Build(1, 35, 20);
        Build(20, 50, 30);
        Build(23, 35, 20, 50, 30);
        var circle = Assert.Single(Lines());

        Build(21, 50, 30);
        // With radius 9 the circle is not drawn: its renderer has no vertices and its standard
        // point is NaN.
        Run("type 9", "apply");
        Assert.Equal(0, circle.GetComponent<UnityEngine.LineRenderer>().positionCount);
        Assert.True(double.IsNaN(DataOf(circle).standardPoints[0].x));

        Build(21, 50, 30);
        // Back at 0.5 the same object is drawn again, so the figure was kept and not deleted.
        Run("type 0.5", "apply");
        OnCircle(circle, 35, 22.553, 10.422);
    }
}
