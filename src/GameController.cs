/*
 * Runs a 4×4 sliding-tile board on screen: a GameCore holds the numbers and score, while this
 * component keeps a matching grid of NumberSprite tiles laid over a grid of background cells. A
 * drag past 50 pixels calls core.Move, and the next Update sees core.IsChange and, in a fixed
 * order, animates moves, syncs tiles to core.Map, animates merges, adds a tile, then saves board
 * and score. Recall steps the core back once and rebuilds every tile, and the board and scores
 * persist in PlayerPrefs between sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameController : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    GameCore core;
    public Text scoreText;//显示分数
    public Text topScoreText;//显示最高分
    public Text miniScoreText;
    public Text miniTopScoreText;
    public Transform main;//背景
    public Transform map;//方块map
    /// <summary>
    /// Background cells by row and column; tiles take their position and size from these, so they
    /// must exist before any tile is created.
    /// </summary>
    RectTransform[,] bgTfArray;//背景transform
    [HideInInspector] public int topScore;//最高分
    //开始鼠标左键按下时的位置
    Vector2 beginPointer;
    bool isDown;
    /// <summary>
    /// Tile objects by row and column, kept in step with core.Map; null marks a cell with no tile.
    /// </summary>
    NumberSprite[,] spriteArray;//屏幕方块
    int score;//分数
    #region 声音参数
    Audior audior;
    #endregion
    #region 关卡属性
    public Manager manager;//关卡配置
    [HideInInspector] public bool isEnd;//关卡是否结束
    #region 撤销
    /// <summary>
    /// Allows one undo after each applied move; cleared after undoing, so two undos in a row need a
    /// move in between.
    /// </summary>
    bool canRecall;//能否撤销
    public int[,] originalMap;
    public int[,] originOriginMap;
    #endregion
    #endregion
    [HideInInspector] public bool canDrag;//能否拖拽
	[HideInInspector] public bool isMiniActive;//是否最小屏幕
    /// <summary>
    /// Ensures the top-score key exists, then restores the top and current scores from earlier
    /// sessions; Start hands the current score to the core.
    /// </summary>
    public void Awake() {
        if (!PlayerPrefs.HasKey("topScoreRecord"))//初始化topscore
        {
            PlayerPrefs.SetInt("topScoreRecord", 0);
        }
        topScore = PlayerPrefs.GetInt("topScoreRecord", 0);
        score = PlayerPrefs.GetInt("scoreNow", 0);
        topScoreText.text = "Top:" + topScore.ToString();
    }
    public void SetTopScore(int topScore)//设置最高分PlayerPrefs
    {
        PlayerPrefs.SetInt("topScoreRecord",topScore);
    }
    void Start()
    {
        canRecall=false;
        audior = GetComponent<Audior>();
        core = new GameCore();
        core.score = score;
        core.originScore = score;
        SetText();
        bgTfArray = new RectTransform[4, 4];
        spriteArray = new NumberSprite[4,4];
        InitBackground();
        // A stored "Arr" value of 16 selects restoring tiles from per-cell keys; otherwise two new
        // tiles start the board. Either runs through Invoke after 0.4 s, not inside Start itself.
        if (PlayerPrefs.GetInt("Arr",0)==16)
        {
            Invoke("GenerateSaveNumberSprite", 0.4f);
        }
        else
        {
            Invoke("InitNewNumber",0.4f);
        }
        // Copies core.Map into core.originalMap as it stands in Start, before the delayed tile
        // creation has run.
        System.Array.Copy(core.Map, core.originalMap, core.Map.Length);
    }

    void Update()
    {
        // Order matters: MoveEffects shifts spriteArray to the post-move positions so ChangeMap
        // can match it cell by cell with core.Map, MergeEffects then animates tiles already
        // showing merged numbers, and the new tile is added last.
        if (core.IsChange)//变化
        {
            MoveEffects();//创建移动动画
            ChangeMap();//更新map的数组表示
            MergeEffects();//创建合并动画
            GenerateNumberSprite();//生成随机方块
            core.IsChange=false;
            score = core.score;
            SetText();//更新得分文本
			SaveGame.SetIntArray(core.Map);//游戏存档
            PlayerPrefs.SetInt("scoreNow",score);//游戏存档
            SetAudio();//播放音频
            canRecall = true;
            if (core.IsOver())//判定游戏是否结束
            {
                isEnd=core.IsOver();
                GetComponent<Button>().End();//通知按钮游戏结束
            }
        }
        if(isEnd){
            Ending();//游戏结束动画
        }
    }
    void InitNewNumber()//开始生成两个方块
    {
        core.CalculateEmpty();    //计算出谁为空
        GenerateNumberSprite();	//产生数字方块
        GenerateNumberSprite();
    }
    RectTransform CreateBackgroundSprite(Location loc)//生成背景sprite，并给其Transform组件
    {
        GameObject background = new GameObject(loc.RIndex.ToString()+loc.CIndex);
        background.AddComponent<Image>().sprite = manager.GetChess();
        background.transform.SetParent(main.transform, false);
        return background.GetComponent<RectTransform>();
    }
    void InitBackground()//生成背景图
    {
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
            {
                bgTfArray[r, c] = CreateBackgroundSprite(new Location(r, c));
            }
        }
    }
    NumberSprite CreateNumberSprite(Location loc,int number)//生成屏幕方块，并给其NumberSprite组件
    {
        GameObject go = new GameObject("NumSprite");
        go.AddComponent<Image>();
        go.transform.SetParent(map, false);
        NumberSprite numberSprite = go.AddComponent<NumberSprite>();
        numberSprite.manager = manager;
        numberSprite.Init(number,bgTfArray[loc.RIndex,loc.CIndex].position,bgTfArray[loc.RIndex,loc.CIndex].sizeDelta.x);
        return numberSprite;
    }
    /// <summary>
    /// Asks the core for a number and a location, creates a tile there and records it in
    /// spriteArray; both out values are read with .Value, so the core must fill them.
    /// </summary>
    void GenerateNumberSprite()//产生随机方块
    {
        int? number;
        Location? loc;
        core.GenerateNumber(out number,out loc);
        NumberSprite spriteItem=CreateNumberSprite(loc.Value,number.Value);//在随机位置创建一个节点组件
        spriteArray[loc.Value.RIndex, loc.Value.CIndex] = spriteItem;
        spriteItem.CreateEffect();
    }
    /// <summary>
    /// Reads one key per cell, e.g. row 2 column 3 from "Arr23", and passes every number to the
    /// core, zeros included, so the core's map is rebuilt fully while tiles are made only for
    /// nonzero cells.
    /// </summary>
    void GenerateSaveNumberSprite()//根据游戏档案生成屏幕方块
    {
        for(int r=0;r<4;r++){
            for(int c=0;c<4;c++){
                Location? loc;
                int number=PlayerPrefs.GetInt("Arr"+r.ToString()+c.ToString(),0);
                core.GenerateSaveNumber(number,out loc,r,c);
                if(number==0) continue;//空位不生成方块
                NumberSprite spriteItem=CreateNumberSprite(loc.Value,number);//在存档位置创建一个节点组件
                spriteArray[r, c]=spriteItem;
                spriteItem.CreateEffect();
            }
        }
    }
    void MoveEffects()//创建移动动画
    {
        for (int i = 0; i < core.MoveDataList.Count; i++)
        {
            MoveData moveData = core.MoveDataList[i];
            spriteArray[moveData.originalLoc.RIndex, moveData.originalLoc.CIndex].MoveEffect(bgTfArray[moveData.targetLoc.RIndex, moveData.targetLoc.CIndex].position);
            // Moves the sprite reference along with its animation so that spriteArray mirrors
            // core.Map for ChangeMap; the sprite it replaces (a merge partner) is destroyed.
            if (spriteArray[moveData.targetLoc.RIndex, moveData.targetLoc.CIndex] != null) Destroy(spriteArray[moveData.targetLoc.RIndex, moveData.targetLoc.CIndex].gameObject);
            spriteArray[moveData.targetLoc.RIndex, moveData.targetLoc.CIndex]=spriteArray[moveData.originalLoc.RIndex,moveData.originalLoc.CIndex];
            spriteArray[moveData.originalLoc.RIndex,moveData.originalLoc.CIndex]=null;
        }
    }
    void MergeEffects()//创建合并动画
    {
        for(int i=0;i<core.MergeLocationList.Count;i++){
            spriteArray[core.MergeLocationList[i].RIndex,core.MergeLocationList[i].CIndex].MergeEffect();
        }
    }
    /// <summary>
    /// Cells that are 0 in core.Map lose any leftover tile object; nonzero cells keep theirs and
    /// show the map's number, which is how merged values appear.
    /// </summary>
    void ChangeMap()//更新游戏数组
    {
        for(int r=0;r<4;r++){
            for(int c=0;c<4;c++){
                if(core.Map[r,c]==0)//若为0，检查当前位置是否有方块
                {
                    if(spriteArray[r,c]!=null) {
                        Destroy(spriteArray[r, c].gameObject);
                    }
                }
                else
                {   //若不为0，将方块改为对应数字
                    spriteArray[r, c].SetImage(core.Map[r, c]);
                }
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        beginPointer=eventData.position;
        isDown=true;
    }
    /// <summary>
    /// Compares the offset from the press point: the larger axis wins and must exceed 50 pixels.
    /// E.g. (80, -30) moves Right, (20, -60) moves Down, and (30, 40) does nothing yet, so later
    /// drag events are still checked; equal axes never move. Clearing isDown allows one move per
    /// press.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if(!isDown || !canDrag){
            return;
        }
        Vector2 result = eventData.position - beginPointer;
        MoveDirection? dir = null;

        if (Mathf.Abs(result.x) > Mathf.Abs(result.y) && Mathf.Abs(result.x) > 50)
        {
            dir = result.x > 0 ? MoveDirection.Right : MoveDirection.Left;
        }
        if (Mathf.Abs(result.x) < Mathf.Abs(result.y) && Mathf.Abs(result.y) > 50)
        {
            dir = result.y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }
        if (dir != null)
        {
            core.Move(dir.Value);
            isDown = false;
        }
    }
    public void SetText()
    {
        // Uses <= so an equal score also rewrites the record; the mini texts update only while
        // isMiniActive.
        if(topScore <= score)//若分数比topscore高，则更新数值
        {
            topScore=score;
            SetTopScore(topScore);//更新最高分记录
            topScoreText.text="Top:"+topScore.ToString();
            if(isMiniActive){
                miniTopScoreText.text="Top:"+topScore.ToString();
            }
        }
        scoreText.text=score.ToString();
        if(isMiniActive){
            miniScoreText.text=score.ToString();
        }
    }
    public void SetAudio()//播放音频
    {
        audior.PlayAudio();//播放
    }
    void Ending()
    {
        audior.Listen();//游戏结束音频
    }
    public void Recall()//撤回游戏
    {
        // Reopens a finished game first, then reverts the core's last step, saves that board and
        // score, and rebuilds all tiles from core.Map rather than animating back.
        if(canRecall==true){
            if(isEnd==true){
                isEnd=false;
                audior.endClip=14;//结束音频
                GetComponent<Button>().resEnd();//还原虚化面板
            }
            core.Revocation();//还原上一步游戏数组
			SaveGame.SetIntArray(core.Map);//更新游戏存档
            RecallAll();//使图片还原
            canRecall=false;
            score = core.score;
            PlayerPrefs.SetInt("scoreNow",score);
            SetText();//更新分数
        }
    }
    /// <summary>
    /// Destroys every tile and recreates one per nonzero cell of core.Map, so it also redraws tiles
    /// after the sprite set changes.
    /// </summary>
    void RecallAll()//还原游戏
    {
        for(int r=0;r<4;r++){
            for(int c=0;c<4;c++){
                if(spriteArray[r,c]!=null)
                {
                    Destroy(spriteArray[r,c].gameObject);//销毁原有方块
                }
                int number=core.Map[r,c];
                if(number!=0)//原有方块还原
                {
                    NumberSprite spriteItem=CreateNumberSprite(new Location(r,c),number);
                    spriteArray[r,c]=spriteItem;
                    spriteItem.CreateEffect();
                }
            }
        }
    }
    /// <summary>
    /// SaveStyle must run before SetArr so the reloaded sprite set follows the newly stored style;
    /// RecallAll then redraws the tiles with it.
    /// </summary>
    public void Changestyle()//响应切换关卡配置的按钮
    {
        manager.SaveStyle();//保存数据记录
        manager.SetArr();//生成对应的数组内容
        RecallAll();//更换图片
    }
    public void ChangeColor()
    {
        for (int c = 0; c < 4; c++)
        {
            for (int r = 0; r < 4; r++)
            {
                bgTfArray[r,c].GetComponent<Image>().sprite=manager.GetChess();
            }
        }
    }
}
