/*
 * Two builds at (30,10) and (40,10) must leave two points and one section on the circle centred
 * (35,0), radius √125 ≈ 11.180.
 */
using System.Linq;
using Xunit;

public class BuildTests : SceneTest
{
    [Fact]
    public void TwoPointsAndTheSectionBetweenThem()
    {
        Build(1, 30, 10, 40, 10);
        Build(3, 30, 10, 40, 10);

        Assert.Equal(2, Points().Count);
        var section = Assert.Single(Lines());
        Assert.Equal(GetObjectType.section, DataOf(section).type);
        OnCircle(section, 35, 0, 11.180);
        Assert.All(LinePoints(section), p => Assert.InRange(p.x, 29.999, 40.001));
    }
}
