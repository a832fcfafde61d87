/// <summary>
/// 谱面表: one short phrase of each of the 27 melodies, in the order Audior.SwitchMusic numbers them.
/// Notes are 1 to 14 (1 = low do ... 7 = low si, 8 = high do ... 14 = high si) and rests 15 to 21;
/// Audior plays each value as clip value + 7. Each ...Point table is as long as its melody and holds
/// the note's beat in its bar (1 to 4), 1 on the first note of each bar.
/// </summary>
public static class MusicScore
{
    /// <summary>
    /// Sixteen steps, four bars of four beats. The two 15s, at steps 5 and 9, are rests, and by the
    /// mapping above the opening 5 plays clip 12.
    /// </summary>
    public static int[] farewell = { 5, 3, 5, 8, 15, 6, 8, 5, 15, 5, 1, 2, 3, 2, 1, 2 };
    /// <summary>
    /// Same length as farewell; the 1 on steps 1, 5, 9 and 13 marks the first note of each bar.
    /// </summary>
    public static int[] farewellPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Ends on a rest, as most of these phrases do; here the rests fall on beat 4 of bars 3 and 4.
    /// </summary>
    public static int[] wormFly = { 3, 3, 3, 4, 5, 5, 4, 4, 3, 4, 3, 15, 2, 2, 1, 15 };
    public static int[] wormFlyPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] littleStar = { 1, 1, 5, 5, 6, 6, 5, 15, 4, 4, 3, 3, 2, 2, 1, 15 };
    public static int[] littleStarPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Reaches 10, high mi, so this phrase crosses from the low octave into the high one.
    /// </summary>
    public static int[] cityOfSky = { 6, 7, 8, 7, 8, 10, 7, 15, 3, 3, 6, 5, 6, 8, 5, 15 };
    public static int[] cityOfSkyPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] telosmaCordata = { 3, 5, 6, 5, 3, 2, 1, 15, 2, 3, 5, 3, 2, 1, 6, 15 };
    public static int[] telosmaCordataPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Only twelve steps, three bars; its Point table is twelve long as well.
    /// </summary>
    public static int[] beautifulPartner = { 5, 6, 8, 9, 10, 9, 8, 6, 5, 15, 6, 8 };
    public static int[] beautifulPartnerPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// The last bar holds one note and three rests.
    /// </summary>
    public static int[] yesterdayOnceMore = { 5, 8, 9, 10, 10, 10, 9, 10, 12, 11, 10, 9, 8, 15, 15, 15 };
    public static int[] yesterdayOnceMorePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Rests on beat 4 of bars 1 and 2 and on the last two beats.
    /// </summary>
    public static int[] alohaOe = { 10, 9, 8, 15, 7, 8, 9, 15, 6, 7, 8, 7, 6, 5, 15, 15 };
    public static int[] alohaOePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] blueStoneLine = { 6, 8, 9, 10, 9, 8, 9, 6, 15, 5, 6, 8, 6, 5, 3, 15 };
    public static int[] blueStoneLinePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Climbs to 13, high la, among the highest notes in these tables.
    /// </summary>
    public static int[] snowDreams = { 10, 12, 13, 12, 10, 9, 8, 9, 10, 15, 8, 9, 10, 12, 9, 15 };
    public static int[] snowDreamsPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Twelve steps; the single rest sits on beat 1 of bar 3.
    /// </summary>
    public static int[] cutInLove = { 8, 8, 9, 10, 10, 9, 8, 6, 15, 6, 8, 9 };
    public static int[] cutInLovePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] melodyOfTheNight5 = { 3, 6, 7, 8, 7, 6, 7, 3, 15, 6, 7, 8, 10, 9, 8, 15 };
    public static int[] melodyOfTheNight5Point = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] halfMoonSerenade = { 5, 6, 8, 10, 9, 8, 6, 8, 15, 5, 6, 8, 9, 6, 5, 15 };
    public static int[] halfMoonSerenadePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// The longest phrase: 24 steps, six bars, closing with three rests; its highest note is 13.
    /// </summary>
    public static int[] unrestrainedAndFarRanging = { 13, 12, 10, 9, 8, 15, 10, 9, 8, 6, 5, 15, 5, 6, 5, 6, 8, 9, 10, 12, 13, 15, 15, 15 };
    /// <summary>
    /// Twenty-four entries, matching its melody step for step.
    /// </summary>
    public static int[] unrestrainedAndFarRangingPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] hereWeAreAgain = { 3, 5, 5, 6, 5, 3, 2, 15, 3, 5, 6, 8, 6, 5, 3, 15 };
    public static int[] hereWeAreAgainPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] childhood = { 8, 8, 8, 6, 5, 6, 8, 15, 9, 9, 8, 9, 10, 9, 8, 15 };
    public static int[] childhoodPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] myOldClassmate = { 5, 5, 5, 3, 5, 6, 5, 15, 6, 8, 6, 5, 3, 2, 3, 15 };
    public static int[] myOldClassmatePoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] theGloriousYears = { 3, 5, 6, 6, 6, 5, 6, 8, 15, 8, 9, 8, 6, 5, 6, 15 };
    public static int[] theGloriousYearsPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// The rest falls on beat 2 of bar 3.
    /// </summary>
    public static int[] ultramanTaro = { 8, 8, 10, 12, 12, 13, 12, 10, 8, 15, 9, 10, 9, 8, 6, 15 };
    public static int[] ultramanTaroPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Twelve steps; as in cutInLove, the one rest starts bar 3.
    /// </summary>
    public static int[] wonderfulKeepingPower = { 5, 8, 8, 9, 10, 9, 8, 9, 15, 10, 12, 10 };
    public static int[] wonderfulKeepingPowerPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] lOVEThemeFromTIGA = { 3, 5, 6, 8, 7, 6, 5, 6, 15, 3, 5, 6, 9, 8, 7, 15 };
    public static int[] lOVEThemeFromTIGAPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] ifHaveYou = { 8, 7, 6, 5, 6, 8, 9, 10, 15, 9, 8, 6, 8, 9, 8, 15 };
    public static int[] ifHaveYouPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] kissTheRain = { 10, 9, 10, 8, 9, 7, 8, 15, 6, 8, 10, 9, 8, 9, 10, 15 };
    public static int[] kissTheRainPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] freshLittleGirl = { 5, 8, 10, 12, 10, 8, 9, 10, 15, 12, 13, 12, 10, 9, 8, 15 };
    public static int[] freshLittleGirlPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Stays in the high octave, between 9 and 13.
    /// </summary>
    public static int[] mariageDAmour = { 10, 11, 12, 13, 12, 11, 10, 9, 15, 9, 10, 11, 12, 11, 10, 15 };
    public static int[] mariageDAmourPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    public static int[] yjFamily = { 8, 10, 12, 10, 8, 10, 12, 15, 13, 12, 11, 10, 9, 8, 9, 15 };
    public static int[] yjFamilyPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
    /// <summary>
    /// Across all these tables the only rest value used is 15 and the highest note is 13. By the
    /// mapping above, these give clips 22 and 20, both within the 29 clips (0 to 28) that the scene
    /// gives each of Audior's sets.
    /// </summary>
    public static int[] pleasures = { 5, 6, 8, 6, 5, 3, 5, 15, 6, 8, 9, 8, 6, 5, 6, 15 };
    public static int[] pleasuresPoint = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
}
