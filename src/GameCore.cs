using System.Collections.Generic;

/// <summary>
/// The 4x4 board and its 2048 rules, with no engine types: moves and merges, the score, the new
/// tile, and the one board kept for undo.
/// </summary>
public class GameCore
{
    public int[,] Map = new int[4, 4];//当前地图
    public int[,] originalMap = new int[4, 4];//上一步地图
    public int score;//分数
    public int originScore;//上一步分数
    public bool IsChange { get; set; }//地图是否变化
    public List<MoveData> MoveDataList = new List<MoveData>();//移动的方块
    public List<Location> MergeLocationList = new List<Location>();//合并的位置
    List<Location> emptyLocationList = new List<Location>();//空位置
    System.Random random = new System.Random();

    /// <summary>
    /// Slides every line toward the wall of dir. The tiles are taken from the wall side, so each
    /// move lands on a cell whose tile has already moved or stays; two equal tiles merge once.
    /// </summary>
    public void Move(MoveDirection dir)
    {
        int[,] before = (int[,])Map.Clone();
        int scoreBefore = score;
        MoveDataList.Clear();
        MergeLocationList.Clear();
        for (int line = 0; line < 4; line++)
        {
            int slot = 0;//下一个空位
            int lastNumber = 0;//上一个可合并的数字
            for (int step = 0; step < 4; step++)
            {
                Location from = GetLocation(dir, line, step);
                int number = Map[from.RIndex, from.CIndex];
                if (number == 0)
                {
                    continue;
                }
                Location to;
                if (number == lastNumber)//合并
                {
                    to = GetLocation(dir, line, slot - 1);
                    number *= 2;
                    score += number;
                    MergeLocationList.Add(to);
                    lastNumber = 0;
                }
                else
                {
                    to = GetLocation(dir, line, slot);
                    slot++;
                    lastNumber = number;
                }
                if (from.RIndex != to.RIndex || from.CIndex != to.CIndex)
                {
                    Map[from.RIndex, from.CIndex] = 0;
                    MoveDataList.Add(new MoveData(from, to));
                }
                Map[to.RIndex, to.CIndex] = number;
            }
        }
        IsChange = MoveDataList.Count > 0;
        if (IsChange)
        {
            System.Array.Copy(before, originalMap, before.Length);
            originScore = scoreBefore;
        }
        CalculateEmpty();
    }

    /// <summary>The cell at step from the wall of dir, in row or column line.</summary>
    Location GetLocation(MoveDirection dir, int line, int step)
    {
        switch (dir)
        {
            case MoveDirection.Up:
                return new Location(step, line);
            case MoveDirection.Down:
                return new Location(3 - step, line);
            case MoveDirection.Left:
                return new Location(line, step);
            default:
                return new Location(line, 3 - step);
        }
    }

    public void CalculateEmpty()//计算空位置
    {
        emptyLocationList.Clear();
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
            {
                if (Map[r, c] == 0)
                {
                    emptyLocationList.Add(new Location(r, c));
                }
            }
        }
    }

    /// <summary>A random empty cell gets 2, or 4 one time in ten.</summary>
    public void GenerateNumber(out int? number, out Location? loc)//随机生成数字
    {
        number = null;
        loc = null;
        if (emptyLocationList.Count == 0)
        {
            return;
        }
        int index = random.Next(emptyLocationList.Count);
        Location location = emptyLocationList[index];
        emptyLocationList.RemoveAt(index);
        number = random.Next(10) == 0 ? 4 : 2;
        loc = location;
        Map[location.RIndex, location.CIndex] = number.Value;
    }

    public void GenerateSaveNumber(int number, out Location? loc, int r, int c)//根据存档生成数字
    {
        Map[r, c] = number;
        loc = new Location(r, c);
    }

    public bool IsOver()//没有空位且没有相邻相同数字
    {
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
            {
                if (Map[r, c] == 0 || (c < 3 && Map[r, c] == Map[r, c + 1]) || (r < 3 && Map[r, c] == Map[r + 1, c]))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void Revocation()//撤销到上一步
    {
        System.Array.Copy(originalMap, Map, Map.Length);
        score = originScore;
    }
}

public struct Location
{
    public int RIndex;//行
    public int CIndex;//列

    public Location(int r, int c)
    {
        RIndex = r;
        CIndex = c;
    }
}

public struct MoveData
{
    public Location originalLoc;//原位置
    public Location targetLoc;//目标位置

    public MoveData(Location originalLoc, Location targetLoc)
    {
        this.originalLoc = originalLoc;
        this.targetLoc = targetLoc;
    }
}

/// <summary>Up is toward row 0, the top row of the screen.</summary>
public enum MoveDirection
{
    Up,
    Down,
    Left,
    Right
}
