/*
 * Plays scene 0 end to end through Player: each test seeds the prefs file with a board or saved
 * keys, gives commands and checks the printed screen, the saved prefs and the tiles under the
 * controller's map. Every Do or Wait runs one second of frames, so slides and pop-ins have landed
 * before the screen is read. Calling Host.Run with less time catches an animation midway. Boards
 * are four rows split by "|", with "." for an empty cell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the player does, each through scene 0 as the example builds it.</summary>
public class GameTests
{
    /// <summary>
    /// There is one hole, at the bottom left. A left swipe only slides the bottom row, and the
    /// spawned 2 or 4 lands in the freed corner beside 16 and 128. No equal neighbours remain, so
    /// that move ends the game.
    /// </summary>
    const string Full = "2 4 2 4|4 2 4 2|8 16 8 16|. 32 64 128";

    [Fact]
    public void StartSlidesInAndSpawnsTwoTilesWithTheRecord()
    {
        // A record is seeded but no board; loading by hand and running 0.3 s catches the button
        // still sliding in, with no tile spawned yet.
        Player.Start(saved: ("topScoreRecord", 64));
        Host.Load(Scene0.Build);
        Host.Run(0.3f);
        Assert.True(Scene0.Current.button.transform.position.y > 0);
        Assert.Equal(0, Scene0.Current.controller.map.childCount);
        // One more second lets the slide finish at y 0 and the two opening tiles appear.
        string screen = Player.Wait();
        Assert.Equal(0, Scene0.Current.button.transform.position.y);
        string[] tiles = Player.Board(screen).Split('|', ' ').Where(v => v != ".").ToArray();
        Assert.Equal(2, tiles.Length);
        Assert.All(tiles, v => Assert.Contains(v, new[] { "2", "4" }));
        Assert.StartsWith("Score: 0  Top:64", Player.Line(screen, "Score:"));
    }

    [Fact]
    public void SwipeMergesScoresKeepsTheRecordAndLeavesNoStaleTile()
    {
        // On the left swipe, 2+2 gives 4 and 4+4 gives 8, so the score is 12. That passes the
        // unseeded record of 0 and is saved as the new top.
        Player.Start("2 2 . .|4 . . 4|. . . .|. . . .");
        string screen = Player.Do("left");
        string[] rows = Player.Saved().Split('|');
        Assert.StartsWith("4 ", rows[0]);
        Assert.StartsWith("8 ", rows[1]);
        Assert.StartsWith("Score: 12  Top:12", Player.Line(screen, "Score:"));
        Assert.Equal(12, PlayerPrefs.GetInt("topScoreRecord", 0));
        Assert.Equal(Player.Saved(), Player.Board(screen));
        // Two merged tiles plus one spawned tile; a tile merged away that stayed under map would
        // raise this count.
        Assert.Equal(3, Scene0.Current.controller.map.childCount);
        screen = Player.Do("right");
        Assert.Equal(Player.Saved(), Player.Board(screen));
        Assert.Equal(Player.Saved().Split('|', ' ').Count(v => v != "."), Scene0.Current.controller.map.childCount);
    }

    [Fact]
    public void ShortOrDiagonalSwipeDoesNothing()
    {
        Player.Start(". . . 2|. . . .|. . . .|. . . .");
        // A short horizontal drag and an equal diagonal drag both count as no swipe, so no note
        // plays and the tile stays put.
        foreach (string drag in new[] { "drag -40 0", "drag -80 80" })
        {
            string output = Player.Do(drag);
            Assert.Empty(Player.Notes(output));
            Assert.StartsWith(". . . 2|. . . .", Player.Board(output));
        }
    }

    [Fact]
    public void QuitKeepsTheGameAndTheNextStartResumesIt()
    {
        // The merge scores 4; with the 8 and a spawned tile, three tiles must come back after the
        // relaunch.
        Player.Start("2 2 . .|. . . .|. . . 8|. . . .");
        string played = Player.Do("left");
        Player.Do("exit");
        Assert.True(Host.quitRequested);
        string resumed = Player.Relaunch();
        Assert.Equal(Player.Board(played), Player.Board(resumed));
        Assert.Equal(3, Scene0.Current.controller.map.childCount);
        Assert.StartsWith("Score: 4  Top:4", Player.Line(resumed, "Score:"));
    }

    [Fact]
    public void UndoStepsBackOnce()
    {
        string start = Player.Start("2 2 . .|. . . .|. . . .|. . . .");
        Player.Do("left");
        string undone = Player.Do("undo");
        Assert.Equal(Player.Board(start), Player.Board(undone));
        Assert.Equal(Player.Board(start), Player.Saved());
        Assert.StartsWith("Score: 0", Player.Line(undone, "Score:"));
        // A second undo changes nothing, so only one step back is kept.
        Assert.Equal(Player.Board(undone), Player.Board(Player.Do("undo")));
    }

    [Fact]
    public void GameOverOpensTheEndPanelPlaysTheEndNotesAndUndoLeavesIt()
    {
        Player.Start(Full);
        string over = Player.Do("left");
        Assert.True(Player.InView(over, "end"));
        Assert.Equal(new[] { 14, 13, 12, 11, 10, 9, 8 }.Select(i => "note chime" + i + " 0.56"), Player.Notes(over).TakeLast(7));
        // Start saved Arr as 16 with the board; it reads 0 while the end panel is up and 16 again
        // after undo.
        Assert.Equal(0, PlayerPrefs.GetInt("Arr", 0));
        string undone = Player.Do("undo");
        Assert.False(Player.InView(undone, "end"));
        Assert.Equal(Full, Player.Board(undone));
        Assert.Equal(16, PlayerPrefs.GetInt("Arr", 0));
    }

    [Fact]
    public void RestartAsksThenClearsTheGameAndReloads()
    {
        Player.Start("2 2 . .|. . . .|. . . .|. . . .", ("scoreNow", 8));
        string asked = Player.Do("restart");
        Assert.True(Player.InView(asked, "yes/no"));
        Assert.False(Player.InView(asked, "restart"));
        Assert.True(Player.InView(Player.Do("no"), "restart"));
        Player.Do("restart");
        Player.Do("yes");
        // Reading 0 against a default of 16 shows the saved game was cleared.
        Assert.Equal(0, PlayerPrefs.GetInt("Arr", 16));
        string fresh = Player.Wait();
        Assert.StartsWith("Score: 0", Player.Line(fresh, "Score:"));
        Assert.Equal(2, Player.Board(fresh).Count(char.IsDigit));
    }

    [Fact]
    public void DeleteTwiceWipesEverySetting()
    {
        Player.Start(saved: ("topScoreRecord", 64));
        Player.Do("style");
        // The first delete only arms the button with a confirmation label; the saved style set is
        // still there.
        Assert.Equal("delete button: 确定？", Player.Line(Player.Do("delete"), "delete button:"));
        Assert.True(PlayerPrefs.HasKey("StyleString"));
        string wiped = Player.Do("delete");
        Assert.False(PlayerPrefs.HasKey("StyleString"));
        // The second delete clears every key, so the seeded record of 64 now reads 0.
        Assert.StartsWith("Score: 0  Top:0", Player.Line(wiped, "Score:"));
        Assert.Equal("delete button: 删档", Player.Line(wiped, "delete button:"));
    }

    [Fact]
    public void StyleCyclesTheNineSetsAndRedrawsTheTiles()
    {
        Player.Start("2 . . .|. . . .|. . . .|. . . .");
        string[] folders = { "2048Num", "2048NumBlack", "2048NumGreen", "2048NumYellow", "2048NumViolet", "2048Blue", "2048PIN", "2048Black", "2048NumBlue" };
        // From a fresh start each press shows the next tile folder in this order; one tile is on
        // the board so that its redraw shows.
        foreach (string folder in folders)
        {
            Assert.EndsWith("tiles: " + folder, Player.Line(Player.Do("style"), "cells:"));
        }
    }

    [Fact]
    public void ColourCyclesTheFourThemes()
    {
        Player.Start();
        string[] expected = { "chessPink FD74A1", "chessBlack 878787", "chessCustoms A6A6A6", "chessBlue 3ECBD1" };
        foreach (string theme in expected)
        {
            string screen = Player.Do("color");
            Assert.StartsWith("cells: " + theme.Split(' ')[0], Player.Line(screen, "cells:"));
            Assert.StartsWith("colours: area " + theme.Split(' ')[1], Player.Line(screen, "colours:"));
        }
    }

    [Fact]
    public void CustomThemeEditsAreaColoursAndKeepsWhatIsSaved()
    {
        Player.Start();
        Player.Do("menu");
        Player.Do("themes");
        string open = Player.Do("custom");
        Assert.True(Player.InView(open, "colour"));
        Assert.StartsWith("cells: chessCustoms", Player.Line(open, "cells:"));
        // Area 1 at hue 0.5, saturation 1, value 1 is RGB (0, 1, 1), printed as 00FFFF.
        Player.Do("area 1");
        Player.Do("h 0.5");
        Player.Do("s 1");
        Assert.Contains("button 00FFFF", Player.Do("v 1"));
        Player.Do("save");
        Player.Do("random");
        // After random, the button colour must match the HSV held by the three sliders.
        ColorStyle c = Scene0.Current.colorStyle;
        Color shown = Color.HSVToRGB(c.fillH.value, c.fillS.value, c.fillV.value);
        Assert.Equal(c.imageButton[0].color, shown);
        Assert.False(Player.InView(Player.Do("done"), "colour"));
        // The relaunch shows the saved cyan, so the random colour made after save was not kept.
        Assert.Contains("button 00FFFF", Player.Relaunch());
    }

    [Fact]
    public void MenuAndPanelsComeInAndGoOut()
    {
        Player.Start();
        string menu = Player.Do("menu");
        Assert.True(Player.InView(menu, "menu") && Player.InView(menu, "mini"));
        Assert.Contains("mini: 0  Top:0", menu);
        Assert.True(Player.InView(Player.Do("styles"), "style"));
        Assert.False(Player.InView(Player.Do("styles back"), "style"));
        Assert.True(Player.InView(Player.Do("themes"), "theme"));
        Assert.False(Player.InView(Player.Do("themes back"), "theme"));
        Player.Do("styles");
        // Back from the style panel closes both it and the menu; the mini panel leaves a second
        // later.
        string back = Player.Do("back");
        Assert.False(Player.InView(back, "menu"));
        Assert.False(Player.InView(back, "style"));
        Assert.False(Player.InView(Player.Wait(), "mini"));
    }

    [Fact]
    public void ZoomScalesTheGameAndHidesTheMiniPanel()
    {
        Player.Start();
        Player.Do("menu");
        Player.Wait();
        // Zooming to 1.2 hides the mini panel, and the zoom is kept across a relaunch; the
        // trailing newline below tells 1 apart from 1.2.
        string zoomed = Player.Do("scale");
        Assert.Contains("scale: 1.2", zoomed);
        Assert.False(Player.InView(zoomed, "mini"));
        Assert.Contains("scale: 1.2", Player.Relaunch());
        string back = Player.Do("scale");
        Assert.Contains("scale: 1\n", back);
        Assert.True(Player.InView(back, "mini"));
        Assert.False(Player.InView(Player.Do("hide mini"), "mini"));
    }
}
