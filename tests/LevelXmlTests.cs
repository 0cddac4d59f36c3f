/*
 * Writes a level built from a character map to XML, reads it back with World.FromXml, and checks
 * that both the XML and the fields survive the round trip. Tutorial flags, the solution, hint end
 * indexes, floor and prop sprites are all set before writing, so each has to be carried through
 * the XML.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Xunit;

public class LevelXmlTests
{
    [Fact]
    public void LevelWrittenToXmlReadsBackTheSame()
    {
        // Map rows run top to bottom while Y counts up from the bottom row. So P in the fourth of
        // five rows is Tiles[1,1], and E in the second row is the exit at (5,3).
        var world = TestLevel.Build(
            "#######",
            "#..t.E#",
            "#.B.H.#",
            "#P.O.X#",
            "#######");
        world.IsTutorial = true;
        world.TutorialType = TutorialType.Movment;
        world.SetSolution(new[] { Direction.Right, Direction.Up, Direction.Tap });
        world.FirstHintEndIndex = 0;
        world.SecondHintEndIndex = 1;
        world.ChangeFloorAt(2, 2, "floor_a");
        world.ChangePropAt(3, 1, "prop_b");

        var read = World.FromXml(world.ToXml());

        // Comparing the XML of both worlds covers any field the separate asserts below miss.
        Assert.Equal(world.ToXml(), read.ToXml());
        Assert.Equal(7, read.Width);
        Assert.Equal(5, read.Height);
        Assert.True(read.IsTutorial);
        Assert.Equal(TutorialType.Movment, read.TutorialType);
        // End indexes are inclusive: SecondHintEndIndex 1 gives the first two of the three
        // solution directions.
        Assert.Equal(new[] { Direction.Right, Direction.Up }, read.GetHintDirections(UserActionType.MediumHint));
        Assert.Equal(3, read.GetHintDirections(UserActionType.FullHint).Length);
        Assert.Equal(TileType.TankBox, read.Tiles[3, 3].Type);
        Assert.Equal(Orientation.Vertical, read.Tiles[3, 3].Orientation);
        Assert.Equal(TileType.HandBreakerBox, read.Tiles[4, 2].Type);
        Assert.Same(read.PlayerTile, read.Tiles[1, 1]);
        Assert.Equal(5, read.ExitTile.X);
        Assert.Equal(3, read.ExitTile.Y);
        Assert.Equal("floor_a", read.FloorTiles[2, 2].SpriteName);
        Assert.Equal("prop_b", read.PropsTiles[3, 1].SpriteName);

        // A cut-off file reads as no level.
        Assert.Null(World.FromXml(world.ToXml().Substring(0, 100)));
    }
}
