/*
 * Checks the melody through scene 0, and the MusicScore tables by reflection. Each real move
 * prints one "note" line naming the tone, the number and the volume. The seeded MusicMode and
 * MusicNum choose the play mode and the title.
 */
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>The notes, tone, mute, dots, titles and play modes, through scene 0; Little Star is title 3.</summary>
public class MelodyTests
{
    /// <summary>
    /// There is one tile at the right edge, so a left swipe moves it.
    /// </summary>
    const string Board = ". . . 2|. . . .|. . . .|. . . .";

    /// <summary>A real move, then undo, so that every call makes the same move and plays a note.</summary>
    static string[] Move()
    {
        string[] notes = Player.Notes(Player.Do("left"));
        Player.Do("undo");
        return notes;
    }

    [Fact]
    public void EachMovePlaysTheNextNoteInTheToneUnlessMuted()
    {
        // Each move plays the next note of title 3; tone switches chime to piano, and mute
        // silences moves until it is pressed again.
        Player.Start(Board, ("MusicMode", 2), ("MusicNum", 3));
        Assert.Equal(new[] { "note chime8 0.70" }, Move());
        Player.Do("tone");
        Assert.Equal(new[] { "note piano8 0.70" }, Move());
        Assert.Contains("sound: 已静音", Player.Do("mute"));
        Assert.Empty(Move());
        Assert.Contains("sound: 静音", Player.Do("mute"));
        Assert.Equal(new[] { "note piano12 0.70" }, Move());
        // Anim blanks the dots, which stay blank through a move; a second press brings them back.
        Assert.Contains("dots: ' '", Player.Do("anim"));
        Move();
        Assert.Contains("dots: ' '", Player.Wait());
        Assert.Contains("dots: ' · '", Player.Do("anim"));
    }

    [Fact]
    public void NextAndLastWalkTheTitlesAndWrap()
    {
        // Next from the last of the 27 titles wraps to 1, and last wraps back to 27.
        Player.Start(Board, ("MusicMode", 2), ("MusicNum", 27));
        Assert.Contains("melody: 1.Farewell", Player.Do("next"));
        Assert.Contains("melody: 27.Pleasures", Player.Do("last"));
        Assert.Contains("melody: 26.YJFamily", Player.Do("last"));
    }

    [Fact]
    public void MelodyEndRestartsInModeZeroAndPicksATitleInModeOne()
    {
        Player.Start(Board, ("MusicMode", 2), ("MusicNum", 3));
        Assert.Contains("mode: 本局 固定", Player.Do("mode"));
        // The whole of Little Star plays once, each printed number being the table value plus 7;
        // one more move starts it over at chime8.
        Assert.Equal(MusicScore.littleStar.Select(n => "note chime" + (n + 7) + " 0.70"), MusicScore.littleStar.SelectMany(_ => Move()));
        Assert.Equal(new[] { "note chime8 0.70" }, Move());
        Assert.Contains("mode: 无限 随机", Player.Do("mode"));
        // The move before this loop already played the first note, so these moves finish the
        // melody, and a new title is picked and saved as MusicNum.
        for (int i = 1; i < MusicScore.littleStar.Length; i++)
        {
            Move();
        }
        string screen = Player.Wait();
        int num = UnityEngine.PlayerPrefs.GetInt("MusicNum", 0);
        Assert.Contains("melody: " + num + ".", screen);
        // Titles are numbered in field order with the Point fields skipped, so title num is entry
        // num - 1.
        int[] picked = (int[])typeof(MusicScore).GetFields().Where(f => !f.Name.EndsWith("Point")).ElementAt(num - 1).GetValue(null);
        Assert.Equal(new[] { "note chime" + (picked[0] + 7) + " 0.70" }, Move());
    }

    [Fact]
    public void ModeTwoKeepsTheTitleAcrossStarts()
    {
        Player.Start(Board, ("MusicMode", 1));
        Assert.Contains("mode: 永久 固定", Player.Do("mode"));
        string title = Player.Line(Player.Do("next"), "melody:").Split("  ")[0];
        Assert.StartsWith(title + "  ", Player.Line(Player.Relaunch(), "melody:"));
    }

    [Fact]
    public void EveryMelodyHasABeatPerNoteInRange()
    {
        FieldInfo[] fields = typeof(MusicScore).GetFields();
        // The 54 fields are 27 note arrays, each with a matching Point array of beats.
        Assert.Equal(54, fields.Length);
        foreach (FieldInfo melody in fields.Where(f => !f.Name.EndsWith("Point")))
        {
            int[] notes = (int[])melody.GetValue(null);
            int[] beats = (int[])typeof(MusicScore).GetField(melody.Name + "Point").GetValue(null);
            Assert.InRange(notes.Length, 8, 32);
            Assert.Equal(notes.Length, beats.Length);
            Assert.All(notes, n => Assert.InRange(n, 1, 21));
            Assert.All(beats, b => Assert.InRange(b, 1, 4));
            Assert.Equal(1, beats[0]);
        }
    }
}
