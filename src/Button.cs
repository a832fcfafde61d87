/*
 * Runs the game screen's menu. It slides panels between a shared center point and their on-screen
 * points with iTween. The isAreaMove flag blocks overlapping moves: each move sets it and a
 * delayed Invoke of AreaNotMove clears it. It also cycles persisted PlayerPrefs settings (style,
 * color, tone, music mode, scale) that other code reads. It works with the GameController on the
 * same GameObject, turning dragging off while panels move and switching the mini score panel.
 * Restart and Delete reload scene 0 after clearing the saved game or every pref, and End stashes
 * the score so resEnd can put it back.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Button : MonoBehaviour
{
    public float moveSpeed = 500;

    /// <summary>
    /// True while the menu is at center, false after GetArea2In moves it in.
    /// </summary>
    private bool isButtonArea = true;

    public iTween.EaseType type;

    /// <summary>
    /// Target for the menu when moved in, and for the end panel in End.
    /// </summary>
    public Transform buttonArea;
    // 菜单默认位置
    public Transform menuArea;
    // 菜单运动的方向范围
    public Transform center;

    /// <summary>
    /// Panel moved in by End and back to center by resEnd.
    /// </summary>
    public GameObject end;

    /// <summary>
    /// MoveMain brings this object in from here. Restart sends it and miniArea back here before
    /// reloading.
    /// </summary>
    public Transform inPoint;

    public GameObject themeArea;

    public GameObject colorArea;

    /// <summary>
    /// Scaled to 1 or 1.2 depending on "isScale".
    /// </summary>
    private RectTransform rtf;

    public iTween.EaseType typeMain;

    public iTween.EaseType typeMainOut;

    public iTween.EaseType typeScale;

    public iTween.EaseType miniType;

    /// <summary>
    /// Mini score panel moved between miniUp and miniDown.
    /// </summary>
    public GameObject miniArea;

    public Transform miniUp;

    public Transform miniDown;

    /// <summary>
    /// GameController on the same GameObject, fetched in Start. Every method that touches it needs
    /// Start to have run.
    /// </summary>
    private GameController game;

    /// <summary>
    /// True while a guarded panel tween is running. Restart, GetArea2In/Out, GetStyleAreaOut,
    /// GetThemeAreaOut and ScaleGame return early while it is set.
    /// </summary>
    private bool isAreaMove;

    public Transform styleArea;

    /// <summary>
    /// The confirm buttons and the restart button swap visibility so that only one is shown.
    /// </summary>
    public GameObject yesNo;
    public GameObject restart;

    public Text DelText;


    /// <summary>
    /// Taps on the delete button since the last reset. GetArea2Out, GetStyleAreaIn and
    /// GetThemeAreaIn set it back to 0.
    /// </summary>
    private int deleteTaps;
    /// <summary>
    /// Score and "Arr" held by End for resEnd. They live only in memory and are lost on reload.
    /// </summary>
    private int savedScore;
    private int savedArr;
    /// <summary>
    /// 
    /// 静音、动画设置在Awake调用数据，防止画面卡顿
    /// 
    /// </summary>
    private void Awake()
    {
        rtf = GetComponent<RectTransform>();



        // "isScale" 1 means normal size with the mini panel, and 0 means 1.2 size. A first run
        // writes 1. Any other stored value leaves the scale untouched.
        if (!PlayerPrefs.HasKey("isScale"))
        {
            rtf.localScale = new Vector3(1f, 1f, 1f);
            PlayerPrefs.SetInt("isScale", 1);
        }
        else if (PlayerPrefs.GetInt("isScale", 1) == 1)
        {
            rtf.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (PlayerPrefs.GetInt("isScale", 1) == 0)
        {
            rtf.localScale = new Vector3(1.2f, 1.2f, 1f);
        }

    }
    void Start()
    {
        game = GetComponent<GameController>();

        // Dragging stays off for 0.8 seconds, the length of MoveMain's tween, until CanDrag runs.
        game.canDrag = false;

        MoveMain();

        Invoke("CanDrag", 0.8f);
    }

    // 开始
    public void IsRestart()
    {
        yesNo.SetActive(true);
        restart.SetActive(false);
    }
    public void IsRestartCancle()
    {
        yesNo.SetActive(false);
        restart.SetActive(true);
    }

    public void Restart()
    {
        if (isAreaMove)
        {
            return;
        }

        // && binds tighter than ||, so the mini panel is hidden when scale mode is 0, or when the
        // game has ended with the menu out.
        if (PlayerPrefs.GetInt("isScale", 1) == 0 || game.isEnd == true && isButtonArea == true)
        {
            miniArea.SetActive(false);
        }


        iTween.MoveTo(miniArea, iTween.Hash("position", inPoint.position,
            "time", 0.8f, "easetype", typeMainOut));

        game.canDrag = false;


        // Clears the saved board and score so the reloaded scene starts a new game.
        PlayerPrefs.SetInt("Arr", 0);
        PlayerPrefs.SetInt("scoreNow", 0);

        iTween.MoveTo(gameObject, iTween.Hash("position", inPoint.position,
            "time", 0.8f, "easetype", typeMainOut));

        // Reloads after 0.8 seconds, once the exit tweens finish.
        Invoke("ResetFinal", 0.8f);
    }

    public void SetMiniFalse()
    {
        miniArea.SetActive(false);
    }

    public void CanDrag()
    {
        game.canDrag = true;
    }

    public void IsDelete()
    {
        // The first tap only changes the label. The second tap, with deleteTaps reaching 2, wipes
        // everything.
        deleteTaps++;
        DelText.text = "确定？";
        if (deleteTaps >= 2)
        {
            Delete();
        }

    }

    public void Delete()
    {
        // Removes every key, so all defaults apply after the reload, and Awake writes "isScale"
        // again.
        PlayerPrefs.DeleteAll();


        SceneManager.LoadScene(0);
        //将界面切换回初始界面，会自动加载其他设置
    }

    public void GetArea2In()
    {
        if (isAreaMove)
            return;

        isButtonArea = false;
        isAreaMove = true;



        iTween.MoveTo(menuArea.gameObject, iTween.Hash(
            "position", buttonArea.position, "time", 0.8f, "easetype", type));



        // Flushes prefs to disk before the panels change.
        PlayerPrefs.Save();

        // The mini panel is shown only in normal-scale mode. It rises 0.5 seconds into the menu
        // move.
        if (PlayerPrefs.GetInt("isScale", 1) == 1)
        {
            game.isMiniActive = true;

            game.SetText();
            Invoke("GetMiniAreaUp", 0.5f);
        }



        // Released at 0.9 seconds, just after the 0.8-second tween. The out path releases after
        // only 0.2 seconds.
        Invoke("AreaNotMove", 0.9f);


    }

    public void GetArea2Out()
    {
        if (isAreaMove)
            return;

        isButtonArea = true;

        // The style panel is closed before the flag is set, as its close returns while it is set.
        GetStyleAreaOut();

        isAreaMove = true;

        iTween.MoveTo(menuArea.gameObject, iTween.Hash(
            "position", center.position, "time", 0.8f));



        // 交互到下一页面
        PlayerPrefs.Save();

        // Leaving the menu cancels a half-done delete confirmation.
        deleteTaps = 0;
        DelText.text = "删档";

        if (PlayerPrefs.GetInt("isScale", 1) == 1)
        {
            game.isMiniActive = false;
            Invoke("GetMiniAreaDown", 0.5f);
        }


        Invoke("AreaNotMove", 0.2f);

    }

    public void GetStyleAreaIn()
    {
        // Opening does not check isAreaMove, so it can start while another move is running.
        isAreaMove = true;

        iTween.MoveTo(styleArea.gameObject, iTween.Hash("position", menuArea.position,
            "time", 0.8f, "easetype", type));

        Invoke("AreaNotMove", 0.8f);

        deleteTaps = 0;
        DelText.text = "删档";
    }

    public void GetStyleAreaOut()
    {
        if (isAreaMove)
        {
            return;
        }

        isAreaMove = true;

        iTween.MoveTo(styleArea.gameObject, iTween.Hash("position", center.position,
            "time", 0.8f));

        Invoke("AreaNotMove", 0.2f);
    }

    /// <summary>
    /// 
    /// 皮肤功能板2.0实现
    /// 
    /// </summary>

    public void GetThemeAreaIn()
    {
        isAreaMove = true;

        iTween.MoveTo(themeArea.gameObject, iTween.Hash("position", menuArea.position,
            "time", 0.8f, "easetype", type));

        Invoke("AreaNotMove", 0.8f);

        deleteTaps = 0;
        DelText.text = "删档";
    }

    public void GetThemeAreaOut()
    {
        if (isAreaMove)
        {
            return;
        }

        isAreaMove = true;

        iTween.MoveTo(themeArea.gameObject, iTween.Hash("position", center.position,
            "time", 0.8f));

        Invoke("AreaNotMove", 0.2f);
    }

    public void GetColorAreaIn()
    {

        game.canDrag = false;

        // Opening the color panel sets the color to "Custom" immediately, and dragging stays off
        // until GetColorAreaOut.
        PlayerPrefs.SetString("color", "Custom");

        iTween.MoveTo(colorArea.gameObject, iTween.Hash("position", menuArea.position,
            "time", 0.8f, "easetype", type));
    }

    public void GetColorAreaOut()
    {

        game.canDrag = true;

        iTween.MoveTo(colorArea.gameObject, iTween.Hash("position", center.position,
            "time", 0.8f));
    }

    public void GetMiniAreaUp()
    {
        iTween.MoveTo(miniArea, iTween.Hash("position", miniUp.position,
            "time", 0.8f, "easetype", miniType,
            "oncomplete", "OnComplete", "oncompletetarget", gameObject));

        // The top score is refreshed each time the mini panel rises.
        game.miniTopScoreText.text = "Top:" + game.topScore.ToString();
        game.SetText();
    }

    /// <summary>
    /// Empty target for the mini panel tweens' oncomplete callback.
    /// </summary>
    void OnComplete()
    {
    }

    public void GetMiniAreaDown()
    {
        iTween.MoveTo(miniArea, iTween.Hash("position", miniDown.position,
            "time", 0.8f, "easetype", miniType,
            "oncomplete", "OnComplete", "oncompletetarget", gameObject));
    }

    void AreaNotMove()
    {
        isAreaMove = false;
    }

    public void resEnd()
    {
        // Puts back what End stashed. Without a prior End, both are 0.
        PlayerPrefs.SetInt("scoreNow", savedScore);
        PlayerPrefs.SetInt("Arr", savedArr);

        iTween.MoveTo(end.gameObject, iTween.Hash("position", center.position, "time", 0.8f));
    }

    public void End()
    {
        // Stashed before being zeroed. A second End before resEnd would stash the zeros written by
        // the first.
        savedScore = PlayerPrefs.GetInt("scoreNow", 0);
        savedArr = PlayerPrefs.GetInt("Arr", 0);

        PlayerPrefs.SetInt("scoreNow", 0);
        PlayerPrefs.SetInt("Arr", 0);

        iTween.MoveTo(end.gameObject, iTween.Hash("position", buttonArea.position,
            "time", 0.8f, "easetype", type));
    }

    public void Exit()
    {
        // Has no effect inside the Unity editor.
        Application.Quit();
    }

    public void MoveMain()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("position", inPoint.position,
            "time", 0.8f, "easetype", typeMain));
    }

    private void ResetFinal()
    {
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// 
    /// 样式切换实现
    /// 
    /// </summary>


    public void ChangeStyle()
    {
        // 白蓝色
        if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumBlue")
        {
            // Cycles NumBlue, NumPink, NumBlack, NumGreen, NumYellow, NumViolet, CubeBlue,
            // CubePink, CubeBlack, then back to NumBlue. An unset key counts as NumBlue, and a
            // value outside the list is left unchanged.
            PlayerPrefs.SetString("StyleString", "NumPink");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumPink")
        {
            PlayerPrefs.SetString("StyleString", "NumBlack");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumBlack")
        {
            PlayerPrefs.SetString("StyleString", "NumGreen");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumGreen")
        {
            PlayerPrefs.SetString("StyleString", "NumYellow");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumYellow")
        {
            PlayerPrefs.SetString("StyleString", "NumViolet");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "NumViolet")
        {
            PlayerPrefs.SetString("StyleString", "CubeBlue");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubeBlue")
        {
            PlayerPrefs.SetString("StyleString", "CubePink");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubePink")
        {
            PlayerPrefs.SetString("StyleString", "CubeBlack");
        }
        else if (PlayerPrefs.GetString("StyleString", "NumBlue") == "CubeBlack")
        {
            PlayerPrefs.SetString("StyleString", "NumBlue");
        }



    }

    /// <summary>
    ///  放大缩小游戏界面
    /// </summary>

    public void ScaleGame()
    {
        if (isAreaMove == true)
        {
            return;
        }

        // The mini panel is snapped into place here rather than tweened.
        if (PlayerPrefs.GetInt("isScale", 1) == 1)
        {

            rtf.localScale = new Vector3(1.2f, 1.2f, 1f);

            PlayerPrefs.SetInt("isScale", 0);

            game.isMiniActive = false;
            miniArea.transform.position = miniDown.transform.position;
        }
        else if (PlayerPrefs.GetInt("isScale", 1) == 0)
        {
            rtf.localScale = new Vector3(1f, 1f, 1f);
            PlayerPrefs.SetInt("isScale", 1);

            game.isMiniActive = true;
            miniArea.transform.position = miniUp.transform.position;

            game.miniTopScoreText.text = "Top:" + game.topScore.ToString();
            game.SetText();
        }


    }

    public void ChangeMusicMode()
    {
        // Cycles 0, 1, 2, then back to 0. Other values are left unchanged, and the label is not
        // refreshed here.
        if (PlayerPrefs.GetInt("MusicMode", 0) == 0)
        {
            PlayerPrefs.SetInt("MusicMode", 1);

        }
        else if (PlayerPrefs.GetInt("MusicMode", 0) == 1)
        {
            PlayerPrefs.SetInt("MusicMode", 2);
        }
        else if (PlayerPrefs.GetInt("MusicMode", 0) == 2)
        {
            PlayerPrefs.SetInt("MusicMode", 0);
        }

    }
    public void SetColor()
    {

        // Cycles Blue, Pink, Black, Custom, then back to Blue. An unset key counts as Blue.
        if (PlayerPrefs.GetString("color", "Blue") == "Blue")
        {
            PlayerPrefs.SetString("color", "Pink");
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Pink")
        {
            PlayerPrefs.SetString("color", "Black");
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Black")
        {
            PlayerPrefs.SetString("color", "Custom");
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Custom")
        {
            PlayerPrefs.SetString("color", "Blue");
        }
    }
    /// <summary>
    /// chime、piano
    /// </summary>
    public void changeTone()
    {
        // Only the pref changes. Audior picks up the new tone when its switchTone runs.
        if (PlayerPrefs.GetString("Tone", "chime") == "chime")
        {
            PlayerPrefs.SetString("Tone", "piano");
        }
        else
        {
            PlayerPrefs.SetString("Tone", "chime");
        }
    }




}
