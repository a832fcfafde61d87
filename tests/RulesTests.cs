/*
 * Tests GameCore on its own, with no scene. Core fills Map row by row from a flat list, then each
 * test moves, undoes, spawns or checks the end and reads the board, score and move records.
 */
using System.Linq;
using Xunit;

/// <summary>The 2048 rules of GameCore that every move rests on.</summary>
public class RulesTests
{
    static GameCore Core(params int[] cells)
    {
        GameCore core = new GameCore();
        for (int i = 0; i < cells.Length; i++)
        {
            // Cell i goes to row i / 4, column i % 4, so index 5 is row 1, column 1; cells not
            // given stay 0.
            core.Map[i / 4, i % 4] = cells[i];
        }
        return core;
    }

    static int[] Row(GameCore core, int r) => Enumerable.Range(0, 4).Select(c => core.Map[r, c]).ToArray();

    [Fact]
    public void MergesPairNearestTheWallFirstAndOnlyOncePerMove()
    {
        // Moving left, 2 2 2 2 gives 4 4 and 4 4 8 gives 8 8, with the new 8 not merging again; 2
        // 2 2 gives 4 2. The score is 4+4+8+4 = 20.
        GameCore core = Core(2, 2, 2, 2, 4, 4, 8, 0, 2, 2, 2, 0);
        core.Move(MoveDirection.Left);
        Assert.Equal(new[] { 4, 4, 0, 0 }, Row(core, 0));
        Assert.Equal(new[] { 8, 8, 0, 0 }, Row(core, 1));
        Assert.Equal(new[] { 4, 2, 0, 0 }, Row(core, 2));
        Assert.Equal(8 + 8 + 4, core.score);
        // Each moving tile is recorded from start to target; the fourth 2 slides two cells into
        // the second 4.
        Assert.Equal(new[] { "0,1>0,0", "0,2>0,1", "0,3>0,1", "1,1>1,0", "1,2>1,1", "2,1>2,0", "2,2>2,1" },
            core.MoveDataList.Select(m => $"{m.originalLoc.RIndex},{m.originalLoc.CIndex}>{m.targetLoc.RIndex},{m.targetLoc.CIndex}"));
        Assert.Equal(new[] { "0,0", "0,1", "1,0", "2,0" }, core.MergeLocationList.Select(l => $"{l.RIndex},{l.CIndex}"));

        core = Core(2, 2, 2, 0);
        core.Move(MoveDirection.Right);
        Assert.Equal(new[] { 0, 0, 2, 4 }, Row(core, 0));
        core.Move(MoveDirection.Down);
        Assert.Equal(new[] { 0, 0, 2, 4 }, Row(core, 3));
        core.Move(MoveDirection.Up);
        Assert.Equal(new[] { 0, 0, 2, 4 }, Row(core, 0));
    }

    [Fact]
    public void OnlyARealMoveChangesTheBoardAndKeepsTheUndoStep()
    {
        // The row 2 4 already sits at the left, so there is no change, no move data and no undo
        // copy.
        GameCore core = Core(2, 4, 0, 0, 8);
        core.score = 10;
        core.Move(MoveDirection.Left);
        Assert.False(core.IsChange);
        Assert.Empty(core.MoveDataList);
        Assert.Equal(0, core.originalMap[0, 0]);

        // Moving right is a real move: originalMap keeps the row from before it, and Revocation
        // brings back both the row and the score.
        core.Move(MoveDirection.Right);
        Assert.True(core.IsChange);
        Assert.Equal(new[] { 2, 4, 0, 0 }, Enumerable.Range(0, 4).Select(c => core.originalMap[0, c]));
        core.Revocation();
        Assert.Equal(new[] { 2, 4, 0, 0 }, Row(core, 0));
        Assert.Equal(10, core.score);
    }

    [Fact]
    public void NewTileFillsOnlyEmptyCells()
    {
        GameCore core = Core(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 0);
        core.CalculateEmpty();
        // Only cell 3,3 is empty, so the tile lands there; the second call finds no cell and gives
        // a null location.
        core.GenerateNumber(out int? number, out Location? loc);
        Assert.Equal((3, 3), (loc.Value.RIndex, loc.Value.CIndex));
        Assert.Contains(number.Value, new[] { 2, 4 });
        Assert.Equal(number.Value, core.Map[3, 3]);
        core.GenerateNumber(out number, out loc);
        Assert.Null(loc);
    }

    [Fact]
    public void IsOverOnlyWithNoEmptyCellAndNoEqualNeighbours()
    {
        Assert.True(Core(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 8).IsOver());
        // A hole, a pair side by side or a pair one above the other each keeps the game going.
        Assert.False(Core(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 0).IsOver());
        Assert.False(Core(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 8, 8).IsOver());
        Assert.False(Core(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 8, 4, 2, 4, 8).IsOver());
    }
}
