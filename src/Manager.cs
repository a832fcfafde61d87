/*
 * Supplies sprites by preference: "StyleString" picks a Resources folder of tile images keyed by
 * their numeric names, and "color" picks one of four background cell sprites. SaveStyle must set
 * spriteName before Awake or SetArr loads the folder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    
	/// <summary>
	/// Overwritten by SaveStyle in Awake whenever StyleString matches a known style, so this
	/// initial value remains only for unrecognized strings.
	/// </summary>
	public string  spriteName = "2048Num";
    Dictionary<int, Sprite> dic_Sprite;
    public Sprite chessPink;
    public Sprite chessBlue;
    public Sprite chessBlack;
    public Sprite chessCustoms;
    void Awake()
    {
		SaveStyle();
        dic_Sprite = new Dictionary<int, Sprite>();
        Sprite[] arr = Resources.LoadAll<Sprite>(spriteName);
        for (int i = 0; i < arr.Length; i++)
        {
            // Each sprite's name must parse as an integer, the tile number GetImage looks up; a
            // non-numeric name makes int.Parse throw FormatException and a repeated number makes
            // Dictionary.Add throw.
            dic_Sprite.Add(int.Parse(arr[i].name), arr[i]);
        }
    }
	/// <summary>
	/// Returns null when the stored color string is none of the four known themes.
	/// </summary>
	public Sprite GetChess()//得到背景方块图
	{
		if (PlayerPrefs.GetString("color", "Blue") == "Blue")
        {
            return chessBlue;
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Pink")
        {
            return chessPink;
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Black")
        {
            return chessBlack;
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Custom")
        {
            return chessCustoms;
        }
		return null;
	}
    /// <summary>
    /// Returns null for numbers that have no sprite in the loaded set.
    /// </summary>
    public Sprite GetImage(int number)//得到地图方块图
    {
        if (dic_Sprite.ContainsKey(number))
        {
            return dic_Sprite[number];
        }

        return null;
    }
    public void SaveStyle()//保存关卡配置
    {
        // Style keys map to folder names through this explicit table; an unrecognized string
        // leaves spriteName unchanged.
        if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumBlue")
        {
            spriteName = "2048NumBlue";            
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumPink")
        {
            spriteName = "2048Num";            
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumBlack")
        {
            spriteName = "2048NumBlack";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumGreen")
        {
            spriteName = "2048NumGreen";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumYellow")
        {
            spriteName = "2048NumYellow";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumViolet")
        {
            spriteName = "2048NumViolet";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubeBlue")
        {
            spriteName = "2048Blue";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubePink")
        {
            spriteName = "2048PIN";
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubeBlack")
        {
            spriteName = "2048Black";
        }
    }
    public void SetArr()//还原关卡效果
    {
        // Replaces the dictionary instead of clearing it, with the same naming rules as Awake.
        dic_Sprite = new Dictionary<int, Sprite>();
        Sprite[] arr = Resources.LoadAll<Sprite>(spriteName);
        for (int i = 0; i < arr.Length; i++)
        {
            dic_Sprite.Add(int.Parse(arr[i].name), arr[i]);
        }
    }
}
