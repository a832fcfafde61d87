using UnityEngine;

/// <summary>
/// Saves the board: each cell under "Arr"+row+column, and "Arr" as the number of cells (16), which
/// marks a complete saved board.
/// </summary>
public static class SaveGame
{
    public static void SetIntArray(int[,] map)//游戏存档
    {
        for (int r = 0; r < map.GetLength(0); r++)
        {
            for (int c = 0; c < map.GetLength(1); c++)
            {
                PlayerPrefs.SetInt("Arr" + r.ToString() + c.ToString(), map[r, c]);
            }
        }
        PlayerPrefs.SetInt("Arr", map.Length);
    }
}
