// The host's part, in place of the Unity player and its scene file: builds scene 0 in code with the
// objects and inspector values the scene holds, turns typed commands into the pointer and button
// events a player makes, runs frames and prints the screen as text (the renderer's stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // UTF-8 output lets the non-ASCII label texts set in Build print as they are.
        Console.OutputEncoding = Encoding.UTF8;
        // Load builds the scene through Build and sends Awake. One second is 50 frames of 0.02 s,
        // so every Start has run, and anything invoked for less than a second ahead has fired,
        // before the first screen is printed.
        Host.Load(Scene0.Build);
        Host.Run(1f);
        Console.Write(Scene0.Screen());
        string line;
        // ReadLine gives null at the end of input, which leaves the loop and falls through to the
        // exit command below.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            // An unknown command prints the help and runs no frame, so the screen is not printed
            // again.
            if (!Scene0.Command(line))
            {
                Console.WriteLine(Scene0.Help);
                continue;
            }
            // Checked before stepping frames, so nothing more runs or prints once a command has
            // led to Application.Quit.
            if (Host.quitRequested)
            {
                return;
            }
            Host.Run(1f);
            Console.Write(Scene0.Screen());
        }
        // End of input is handled like a typed exit; no frame runs after it.
        Scene0.Command("exit");
    }
}

/// <summary>The scene's grid layout on `main`: the cells 4x4, row 0 on top, 200 px with 20 px between.</summary>
public class GridLayout : MonoBehaviour
{
    /// <summary>
    /// Lays out main's children every frame, so a cell added later is placed on the next Update.
    /// Child i sits in column i % 4 and row i / 4 (integer division). Child 5 is column 1, row 1,
    /// at ((1 - 1.5) * 220, (1.5 - 1) * 220) = (-110, 110), and child 0 is at (-330, 330). The
    /// centres span -330 to 330, so the 200 px cells reach out to 430 either way.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform cell = (RectTransform)transform.GetChild(i);
            cell.localPosition = new Vector3((i % 4 - 1.5f) * 220, (1.5f - i / 4) * 220, 0);
            cell.sizeDelta = new Vector2(200, 200);
        }
    }
}

/// <summary>Scene 0 as its scene file holds it, on a 1080x1920 canvas centred on (0, 0).</summary>
public class Scene0
{
    public const string Help = "commands: left right up down | drag DX DY | undo | restart yes no | delete | menu back | "
        + "styles, styles back | themes, themes back | style | color | custom done | area N | h X | s X | v X | random | save | "
        + "mute anim next last | mode | tone | scale | hide mini | exit";

    /// <summary>The scene loaded now; a scene load builds a new one.</summary>
    public static Scene0 Current;

    public GameController controller;
    public Button button;
    public Audior audior;
    public ColorStyle colorStyle;
    public Manager manager;

    /// <summary>
    /// Runs inside Host.LoadScene, at the start and after every scene load. Awake of each script
    /// added here is held back until Build returns, so the fields set below are in place whatever
    /// order they are assigned in; Start follows on the first frame.
    /// </summary>
    public static void Build()
    {
        Scene0 s = Current = new Scene0();
        // Canvas is a root at (0, 0), so its position is the centre of the 1080x1920 view that
        // InView tests against.
        Transform canvas = Make("Canvas", null, 0, 0).transform;
        Image panel = canvas.gameObject.AddComponent<Image>();
        GameObject game = Make("Game", canvas, 0, 0);
        s.controller = game.AddComponent<GameController>();
        s.button = game.AddComponent<Button>();
        s.audior = game.AddComponent<Audior>();
        game.AddComponent<AudioSource>();
        s.colorStyle = game.AddComponent<ColorStyle>();
        s.manager = game.AddComponent<Manager>();

        GameObject main = Make("main", game.transform, 0, 0);
        main.AddComponent<GridLayout>();
        GameObject map = Make("map", game.transform, 0, 0);
        s.controller.main = main.transform;
        s.controller.map = map.transform;
        s.controller.manager = s.manager;
        s.controller.scoreText = MakeText("score", game.transform, -300, 700, "0");
        s.controller.topScoreText = MakeText("topScore", game.transform, 300, 700, "Top:0");

        // Sprites made in code by name rather than loaded from Resources; the screen prints these
        // names as they stand.
        s.manager.chessBlue = new Sprite("chessBlue");
        s.manager.chessPink = new Sprite("chessPink");
        s.manager.chessBlack = new Sprite("chessBlack");
        s.manager.chessCustoms = new Sprite("chessCustoms");

        Button b = s.button;
        b.type = iTween.EaseType.easeOutBack;
        b.typeMain = iTween.EaseType.easeOutBack;
        b.typeMainOut = iTween.EaseType.easeInBack;
        b.miniType = iTween.EaseType.easeOutBack;
        // Every area placed at x 1500 starts outside the 540 half-width of the canvas. inPoint at
        // y 2500 and miniArea at y 1000 start outside the 960 half-height. InView reports all of
        // them hidden until something moves them in.
        b.center = Make("center", canvas, 1500, 0).transform;
        b.inPoint = Make("inPoint", canvas, 0, 2500).transform;
        b.buttonArea = Make("buttonArea", canvas, 0, -500).transform;
        b.miniUp = Make("miniUp", canvas, 0, 850).transform;
        b.miniDown = Make("miniDown", canvas, 0, 1000).transform;
        b.menuArea = Make("menuArea", canvas, 1500, 0).transform;
        b.styleArea = Make("styleArea", canvas, 1500, 0).transform;
        b.themeArea = Make("themeArea", canvas, 1500, 0);
        b.colorArea = Make("colorArea", canvas, 1500, 0);
        b.end = Make("end", canvas, 1500, 0);
        b.miniArea = Make("miniArea", canvas, 0, 1000);
        // restart and yesNo share the spot at y -850 under Game; yesNo is switched off, so at
        // first only restart is in view.
        b.restart = Make("restart", game.transform, 0, -850);
        b.yesNo = Make("yesNo", game.transform, 0, -850);
        b.yesNo.SetActive(false);
        b.DelText = MakeText("delete", b.menuArea, 300, -300, "删档");
        s.controller.miniScoreText = MakeText("miniScore", b.miniArea.transform, -100, 0, "0");
        s.controller.miniTopScoreText = MakeText("miniTopScore", b.miniArea.transform, 100, 0, "Top:0");

        Audior a = s.audior;
        // 29 clips in each set, named chime0 to chime28 and piano0 to piano28.
        a.merge = Enumerable.Range(0, 29).Select(i => new AudioClip("chime" + i)).ToArray();
        a.piano2 = Enumerable.Range(0, 29).Select(i => new AudioClip("piano" + i)).ToArray();
        a.MusicNameText = MakeText("musicName", b.menuArea, 0, 200, "");
        a.modeText = MakeText("mode", b.menuArea, 0, 100, "本局 固定");
        a.muteText = MakeText("mute", b.menuArea, -300, -300, "静音");
        a.animPointText = MakeText("dots", canvas, 0, 600, " ");
        a.animPoint = Make("dotsUp", canvas, 0, 640).transform;

        ColorStyle c = s.colorStyle;
        c.imageArea = new[] { main.AddComponent<Image>() };
        // The restart button's Image comes first, and Screen reports imageButton[0] as the button
        // colour.
        c.imageButton = new[] { b.restart.AddComponent<Image>(), Make("undo", game.transform, -300, -850).AddComponent<Image>(), Make("menu", game.transform, 300, -850).AddComponent<Image>() };
        c.imageMap = map.AddComponent<Image>();
        c.imagePanel = panel;
        c.textArr = new[] { s.controller.scoreText, s.controller.topScoreText };
        // The three sliders are children of colorArea, so they move with it and start out of view.
        c.fillH = Make("H", b.colorArea.transform, 0, 100).AddComponent<Slider>();
        c.fillS = Make("S", b.colorArea.transform, 0, 0).AddComponent<Slider>();
        c.fillV = Make("V", b.colorArea.transform, 0, -100).AddComponent<Slider>();
    }

    /// <summary>
    /// With worldPositionStays false nothing is recomputed on parenting. The local position is set
    /// afterwards, so (x, y) is relative to the parent, or is the world position when parent is
    /// null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text MakeText(string name, Transform parent, float x, float y, string text)
    {
        Text t = Make(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>Does what the player's control does; false for an unknown command.</summary>
    public static bool Command(string line)
    {
        Scene0 s = Current;
        Button b = s.button;
        // Splitting on spaces with empty entries removed, then joining with single spaces, makes
        // "styles   back" match "styles back". Matching stays case-sensitive.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (string.Join(" ", w))
        {
            // A swipe is a 100-unit drag along one axis; up is positive y.
            case "left": s.Swipe(-100, 0); return true;
            case "right": s.Swipe(100, 0); return true;
            case "up": s.Swipe(0, 100); return true;
            case "down": s.Swipe(0, -100); return true;
            case "undo": s.controller.Recall(); return true;
            case "restart": b.IsRestart(); return true;
            case "yes": b.Restart(); return true;
            case "no": b.IsRestartCancle(); return true;
            case "delete": b.IsDelete(); return true;
            case "menu": b.GetArea2In(); return true;
            case "back": b.GetArea2Out(); return true;
            case "styles": b.GetStyleAreaIn(); return true;
            case "styles back": b.GetStyleAreaOut(); return true;
            case "themes": b.GetThemeAreaIn(); return true;
            case "themes back": b.GetThemeAreaOut(); return true;
            case "style": b.ChangeStyle(); s.controller.Changestyle(); return true;
            case "color": b.SetColor(); s.controller.ChangeColor(); s.colorStyle.ChangeColors(); return true;
            case "custom": b.GetColorAreaIn(); s.controller.ChangeColor(); s.colorStyle.ChangeColors(); return true;
            case "done": b.GetColorAreaOut(); return true;
            case "random": s.colorStyle.RandomColor(); return true;
            case "save": s.colorStyle.SaveColorData(); return true;
            case "mute": s.audior.Mute(); return true;
            case "anim": s.audior.changeMusicAnim(); return true;
            case "next": s.audior.changeMusicNext(); return true;
            case "last": s.audior.changeMusicLast(); return true;
            case "mode": b.ChangeMusicMode(); s.audior.MusicModeText(); return true;
            case "tone": b.changeTone(); s.audior.switchTone(); return true;
            case "scale": b.ScaleGame(); return true;
            case "hide mini": b.SetMiniFalse(); return true;
            case "exit": b.Exit(); return true;
        }
        CultureInfo inv = CultureInfo.InvariantCulture;
        // Numbers are parsed with the invariant culture, so "drag 30 -120.5" uses a dot for
        // decimals whatever the machine's locale.
        if (w.Length == 3 && w[0] == "drag" && float.TryParse(w[1], NumberStyles.Float, inv, out float dx) && float.TryParse(w[2], NumberStyles.Float, inv, out float dy))
        {
            s.Swipe(dx, dy);
            return true;
        }
        if (w.Length == 2 && w[0] == "area" && int.TryParse(w[1], out int area))
        {
            s.colorStyle.SelectArea(area);
            return true;
        }
        // A number after any word other than h, s or v falls through to false and so to the help.
        if (w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, inv, out float x))
        {
            // Dragging a slider sets its value, and its event hands the value on.
            switch (w[0])
            {
                case "h": s.colorStyle.fillH.value = x; s.colorStyle.ChangeH(x); return true;
                case "s": s.colorStyle.fillS.value = x; s.colorStyle.ChangeS(x); return true;
                case "v": s.colorStyle.fillV.value = x; s.colorStyle.ChangeV(x); return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A press at the origin and one drag to (dx, dy), so the drag position is itself the offset;
    /// no pointer-up is sent.
    /// </summary>
    void Swipe(float dx, float dy)
    {
        controller.OnPointerDown(new PointerEventData { position = new Vector2(0, 0) });
        controller.OnDrag(new PointerEventData { position = new Vector2(dx, dy) });
    }

    /// <summary>Inside the canvas and active: what a player would see.</summary>
    static bool InView(GameObject go)
    {
        Vector3 p = go.transform.position;
        // Uses the world position, so a child of a moved area goes with it. The test is strict, so
        // an object exactly at x = 540 counts as outside.
        return go.activeInHierarchy && Math.Abs(p.x) < 540 && Math.Abs(p.y) < 960;
    }

    /// <summary>
    /// Alpha is left out. Each channel is scaled to 0-255 and rounded half to even: 1 gives FF, and
    /// 0.5 gives 127.5, rounded to 128, which is 80.
    /// </summary>
    static string Hex(Color c) => string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));

    public static string Screen()
    {
        Scene0 s = Current;
        Button b = s.button;
        StringBuilder sb = new StringBuilder();
        sb.Append("Score: " + s.controller.scoreText.text + "  " + s.controller.topScoreText.text);
        if (InView(b.miniArea))
        {
            sb.Append("   mini: " + s.controller.miniScoreText.text + "  " + s.controller.miniTopScoreText.text);
        }
        sb.AppendLine();
        Transform main = s.controller.main, map = s.controller.map;
        string folder = "-";
        // For each cell, looks for a map child within 1 unit of its world position; the last such
        // child in map's order wins, and a cell with none prints as a dot. Names are right-aligned
        // in 6 characters, and a line break follows every fourth cell, so 16 cells print as four
        // rows of four.
        for (int cell = 0; cell < main.childCount; cell++)
        {
            Vector3 at = main.GetChild(cell).position;
            Image top = null;
            for (int i = 0; i < map.childCount; i++)
            {
                Vector3 p = map.GetChild(i).position;
                if (Math.Abs(p.x - at.x) < 1 && Math.Abs(p.y - at.y) < 1)
                {
                    top = map.GetChild(i).GetComponent<Image>();
                }
            }
            sb.Append((top?.sprite?.name ?? ".").PadLeft(6));
            // Keeps the Resources folder of the first tile that has a sprite; the dash stays when
            // no tile has one.
            folder = folder == "-" && top?.sprite != null ? top.sprite.folder : folder;
            if (cell % 4 == 3)
            {
                sb.AppendLine();
            }
        }
        // The first cell's sprite stands for all cells; "none" when main has no children yet or
        // that sprite is null.
        string cells = main.childCount > 0 ? main.GetChild(0).GetComponent<Image>().sprite?.name ?? "none" : "none";
        sb.AppendLine("cells: " + cells + "  tiles: " + folder);
        Audior a = s.audior;
        sb.AppendLine("melody: " + a.MusicNameText.text + "  mode: " + a.modeText.text + "  sound: " + a.muteText.text + "  dots: '" + a.animPointText.text + "'");
        sb.AppendLine("delete button: " + b.DelText.text);
        var panels = new Dictionary<string, GameObject>
        {
            ["menu"] = b.menuArea.gameObject, ["style"] = b.styleArea.gameObject, ["theme"] = b.themeArea,
            ["colour"] = b.colorArea, ["end"] = b.end, ["mini"] = b.miniArea, ["yes/no"] = b.yesNo, ["restart"] = b.restart,
        };
        sb.AppendLine("in view: " + string.Join(" ", panels.Where(p => InView(p.Value)).Select(p => p.Key)));
        // Game's x scale, printed with the invariant culture so a value such as 0.5 reads the same
        // on any machine.
        sb.AppendLine("scale: " + s.button.transform.localScale.x.ToString(CultureInfo.InvariantCulture));
        ColorStyle c = s.colorStyle;
        sb.AppendLine("colours: area " + Hex(c.imageArea[0].color) + " button " + Hex(c.imageButton[0].color) + " map " + Hex(c.imageMap.color)
            + " panel " + Hex(c.imagePanel.color) + " text " + Hex(c.textArr[0].color));
        // The H, S and V slider values show only while the colour panel is in view, to two
        // decimals.
        if (InView(b.colorArea))
        {
            sb.AppendLine("H " + c.fillH.value.ToString("0.00", CultureInfo.InvariantCulture) + "  S " + c.fillS.value.ToString("0.00", CultureInfo.InvariantCulture)
                + "  V " + c.fillV.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        return sb.ToString();
    }
}
