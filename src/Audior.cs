/*
 * Plays a tune one note per PlayAudio call. The note comes from the current score in MusicScore
 * and is played from either the merge or the piano2 clip array. Awake reads the saved mute, tone
 * and animation settings. Start then picks a song, loads its note and dot-count arrays through
 * SwitchMusic, and caches the AudioSource, so PlayAudio must not run before Start. The index field
 * is shared by the note array, the dot array and the dot-row text. When a score ends, PlayModeSet
 * decides whether to repeat it or pick another. Listen is a per-frame timer that plays a short
 * descending run of clips.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 
/// merge[] 与 music[] 组合后的 8 ~ 21 为钢琴音阶 ,22 ~ 28 为休止符
/// 
/// piano2[] 与 music[] 组合后一一对应
/// 
/// </summary>
public class Audior : MonoBehaviour
{

    /// <summary>
    /// Clip array indexed as music[index] + 7 for the chime tone, and directly by endClip in
    /// PlayAudioEnd2, so it must hold at least as many clips as the largest value reached either
    /// way.
    /// </summary>
    public AudioClip[] merge;

    /// <summary>
    /// Indexed exactly like merge and used instead of it when tone is 1.
    /// </summary>
    public AudioClip[] piano2;

    /// <summary>
    /// Fetched in Start from the same GameObject, so PlayAudio and PlayAudioEnd2 fail if called
    /// before Start.
    /// </summary>
    [HideInInspector]
    public AudioSource audioSource;

    /// <summary>
    /// Clip index for Listen's run. Listen decrements it after each clip and stops once it reaches
    /// 7, so starting from 14 it plays clips 14 down to 8, seven clips in all. Nothing here sets it
    /// back.
    /// </summary>
    [HideInInspector]
    public int endClip = 14;

    /// <summary>
    /// Position of the next note in both music and musicAnim. It is set back to 0 on a song change
    /// and when PlayModeSet handles the end of a score.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Seconds gathered by Listen since its last clip.
    /// </summary>
    private float timer;
    //播放音符进度
    private int[] music;



    /// <summary>
    /// Per-note dot counts, assigned together with music in SwitchMusic. musicAnim[index] is how
    /// many "· " marks the row shows. A 1 at the previous note makes PlayAudioAnim slide the row in
    /// again.
    /// </summary>
    private int[] musicAnim;
    // 读取动画表
    [HideInInspector]
    public int[] musicCustom;
    //端口
    private int[] animNone;
    //动画无效
    private bool isDouble;
    //harm转变为half功能板允许
    private int musicNum;
    //音乐选择
    private bool isMute;
    //静音
    public Text muteText;
    //静音显示
    private int musicCount;

    /// <summary>
    /// Text holding the dot row, and the point it is tweened in from.
    /// </summary>
    public Text animPointText;
    public Transform animPoint;

    /// <summary>
    /// Set by SwitchMusic to the song's number and title.
    /// </summary>
    public Text MusicNameText;

    /// <summary>
    /// Written only by MusicModeText.
    /// </summary>
    public Text modeText;

    /// <summary>
    /// Saved under "MusicAnim", where 1 (the default) means on.
    /// </summary>
    private bool isAnim = true;
    //动画随音乐暂停

    [HideInInspector]
    public float volume = 0.7f;

    /// <summary>
    /// 0 selects merge and 1 selects piano2. Only switchTone sets it.
    /// </summary>
    private int tone;
    //音效类型


    /// <summary>
    /// 
    /// 静音和动画功能由Audio实现，调用音效static似乎会导致音乐瞬停，所以尝试更改设计
    /// 
    /// 直接在awake中，也就是加载场景前读取proper色读取静音是否为开启选项，选择并加载音符表，左右箭头的开启
    /// 
    /// 再监听是否需要动画播放，保证场景加载前调用暂停动画，防止卡顿
    /// 
    /// </summary>
    private void Awake()
    {

        // The "mute" key is stored inverted: 1, the default, means sound on, and any other value
        // means muted. Mute writes it the same way.
        isMute = (PlayerPrefs.GetInt("mute", 1) == 1 ? false : true);

        if (isMute == true)
        {
            volume = 0f;
            muteText.text = "已静音";
        }
        else
        {
            volume = 0.7f;      //切换静音时的设置以及切换流程
            muteText.text = "静音";
        }

        // Called in Awake so tone is set before the first note can play.
        switchTone();

        isAnim = (PlayerPrefs.GetInt("MusicAnim", 1) == 1 ? true : false);
    }

    void Start()
    {

        animNone = new int[] { 0, 0, 0 };

        // Matches the 27 songs in SwitchMusic. Next, Last and random picks all wrap within 1 to
        // musicCount.
        musicCount = 27;
        // Upper bound is exclusive for the int overload, so with musicCount 27 this picks 1 to 27.
        musicNum = UnityEngine.Random.Range(1, musicCount + 1);

        // Mode 2 restores the last saved song, or 6 if none was saved. Modes 0 and 1 keep the
        // random pick.
        if (PlayerPrefs.GetInt("MusicMode", 0) == 2)
        {
            musicNum = PlayerPrefs.GetInt("MusicNum", 6);
        }

        // Also saves musicNum, so mode 2 can later restore whatever song is playing now.
        SwitchMusic();

        // Draws the row for note 0 before any tap. For example, musicAnim[0] = 2 gives " · · ".
        if (isMute == false && isAnim == true)
        {
            animPointText.text = " ";
            for (int i = 0; i < musicAnim[index]; i++)
            {
                animPointText.text += "· ";
            }
        }

        audioSource = GetComponent<AudioSource>();

    }

    /// <summary>
    /// 
    /// 动画暂停与开启的实现
    /// 
    /// </summary>
    public void changeMusicAnim()
    {
        // While muted the toggle does nothing: neither the pref nor the text changes.
        if (isMute == false)
        {
            // The saved pref, not isAnim, decides the direction. Both branches write isAnim and
            // the pref together so they stay equal.
            if (PlayerPrefs.GetInt("MusicAnim", 1) == 1)
            {
                isAnim = false;
                PlayerPrefs.SetInt("MusicAnim", 0);
                animPointText.text = " ";
            }
            else
            {
                isAnim = true;
                PlayerPrefs.SetInt("MusicAnim", 1);
                animPointText.text = " ";
                for (int i = 0; i < musicAnim[index]; i++)
                {
                    animPointText.text += "· ";
                }
            }
        }
    }

    /// <summary>
    /// 
    /// 根据保存的音色切换音符
    /// 
    /// </summary>
    public void switchTone()
    {

        // Any saved value other than "chime", "piano" included, gives tone 1. Changing the pref
        // alone has no effect until this runs again.
        if (PlayerPrefs.GetString("Tone", "chime") == "chime")
        {
            tone = 0;

        }
        else
        {
            tone = 1;

        }
    }


    /// <summary>
    /// 
    /// 元音符表更改为musicScore表
    /// 
    /// 完全的可自定制谱面工程模板
    /// 
    /// </summary>
    private void SwitchMusic()
    {
        // Each case sets music and musicAnim together so their indexes stay paired; an
        // out-of-range musicNum falls to the same score as case 6 but musicNum itself is saved
        // unchanged.
        switch (musicNum)
        {
            case 1:
                music = MusicScore.farewell;
                musicAnim = MusicScore.farewellPoint;
                MusicNameText.text = "1.Farewell";
                break;
            case 2:
                music = MusicScore.wormFly;
                musicAnim = MusicScore.wormFlyPoint;
                MusicNameText.text = "2.WormFly";
                break;
            case 3:
                music = MusicScore.littleStar;
                musicAnim = MusicScore.littleStarPoint;
                MusicNameText.text = "3.Little Star";
                break;
            case 4:
                music = MusicScore.cityOfSky;
                musicAnim = MusicScore.cityOfSkyPoint;
                MusicNameText.text = "4.CityOfSky";
                break;
            case 5:
                music = MusicScore.telosmaCordata;
                musicAnim = MusicScore.telosmaCordataPoint;
                MusicNameText.text = "5.Telosma Cordata";
                break;
            case 6:
                music = MusicScore.beautifulPartner;
                musicAnim = MusicScore.beautifulPartnerPoint;
                MusicNameText.text = "6.Beautiful Partner";
                break;
            case 7:
                music = MusicScore.yesterdayOnceMore;
                musicAnim = MusicScore.yesterdayOnceMorePoint;
                MusicNameText.text = "7.Yesterday OnceMore";
                break;
            case 8:
                music = MusicScore.alohaOe;
                musicAnim = MusicScore.alohaOePoint;
                MusicNameText.text = "8.Aloha'Oe";
                break;
            case 9:
                music = MusicScore.blueStoneLine;
                musicAnim = MusicScore.blueStoneLinePoint;
                MusicNameText.text = "9.BlueStone Line";
                break;
            case 10:
                music = MusicScore.snowDreams;
                musicAnim = MusicScore.snowDreamsPoint;
                MusicNameText.text = "10.Snow Dreams";
                break;
            case 11:
                music = MusicScore.cutInLove;
                musicAnim = MusicScore.cutInLovePoint;
                MusicNameText.text = "11.CutInLove";
                break;
            case 12:
                music = MusicScore.melodyOfTheNight5;
                musicAnim = MusicScore.melodyOfTheNight5Point;
                MusicNameText.text = "12.MelodyOf TheNight5";
                break;
            case 13:
                music = MusicScore.halfMoonSerenade;
                musicAnim = MusicScore.halfMoonSerenadePoint;
                MusicNameText.text = "13.HalfMoon Serenade";
                break;
            case 14:
                music = MusicScore.unrestrainedAndFarRanging;
                musicAnim = MusicScore.unrestrainedAndFarRangingPoint;
                MusicNameText.text = "14.Unrestrained AndFar-Ranging";
                break;
            case 15:
                music = MusicScore.hereWeAreAgain;
                musicAnim = MusicScore.hereWeAreAgainPoint;
                MusicNameText.text = "15.HereWe AreAgain";
                break;
            case 16:
                music = MusicScore.childhood;
                musicAnim = MusicScore.childhoodPoint;
                MusicNameText.text = "16.Childhood";
                break;
            case 17:
                music = MusicScore.myOldClassmate;
                musicAnim = MusicScore.myOldClassmatePoint;
                MusicNameText.text = "17.MyOld Classmate";
                break;
            case 18:
                music = MusicScore.theGloriousYears;
                musicAnim = MusicScore.theGloriousYearsPoint;
                MusicNameText.text = "18.TheGlorious Years";
                break;
            case 19:
                music = MusicScore.ultramanTaro;
                musicAnim = MusicScore.ultramanTaroPoint;
                MusicNameText.text = "19.Ultraman Taro";
                break;
            case 20:
                music = MusicScore.wonderfulKeepingPower;
                musicAnim = MusicScore.wonderfulKeepingPowerPoint;
                MusicNameText.text = "20.Wonderful KeepingPower";
                break;
            case 21:
                music = MusicScore.lOVEThemeFromTIGA;
                musicAnim = MusicScore.lOVEThemeFromTIGAPoint;
                MusicNameText.text = "21.LOVETheme FromTIGA";
                break;
            case 22:
                music = MusicScore.ifHaveYou;
                musicAnim = MusicScore.ifHaveYouPoint;
                MusicNameText.text = "22.IfHave You";
                break;
            case 23:
                music = MusicScore.kissTheRain;
                musicAnim = MusicScore.kissTheRainPoint;
                MusicNameText.text = "23.Kiss TheRain";
                break;
            case 24:
                music = MusicScore.freshLittleGirl;
                musicAnim = MusicScore.freshLittleGirlPoint;
                MusicNameText.text = "24.Fresh LittleGirl";
                break;
            case 25:
                music = MusicScore.mariageDAmour;
                musicAnim = MusicScore.mariageDAmourPoint;
                MusicNameText.text = "25.Mariage D'Amour";
                break;
            case 26:
                music = MusicScore.yjFamily;
                musicAnim = MusicScore.yjFamilyPoint;
                MusicNameText.text = "26.YJFamily";
                break;
            case 27:
                music = MusicScore.pleasures;
                musicAnim = MusicScore.pleasuresPoint;
                MusicNameText.text = "27.Pleasures";
                break;
            default:
                music = MusicScore.beautifulPartner;
                musicAnim = MusicScore.beautifulPartnerPoint;
                MusicNameText.text = "6.Beautiful Partner";
                break;
        }

        // Saved on every switch, including random picks.
        PlayerPrefs.SetInt("MusicNum", musicNum);
    }


    /// <summary>
    /// 
    ///   添加静音功能，
    /// 
    ///   添加动画功能，添加此方法
    /// 
    ///   添加获取 Next Last 乐曲功能 等方法
    ///   
    /// 
    /// </summary>

    public void PlayAudio()      //根据内部方法
    {

        // Returning before index++ means the score position does not advance while muted.
        if (isMute == true)
        {
            return;
        }

        if (tone == 0)
        {
            // Score values are offset by 7. For example, a note value of 1 plays merge[8], the
            // lowest piano tone in the summary above. Values 15 to 21 land on 22 to 28, the rests.
            audioSource.PlayOneShot(merge[music[index] + 7], volume);
        }
        else
        {
            audioSource.PlayOneShot(piano2[music[index] + 7], volume);
        }

        // Advanced after playing, so index now points at the next note, and the dot row drawn
        // below belongs to that note.
        index++;                 //播放音效在当前页面操作

        // Checked before the animation, so when the mode restarts the score, PlayAudioAnim reads
        // the reset index 0.
        if (index >= music.Length)
        {
            PlayModeSet();
        }

        if (isMute == false && isAnim == true)
        {
            PlayAudioAnim();          //播放动画同理
        }

    }

    public void PlayAudioAnim()
    {
        // At the start of a score the row always slides in. Otherwise it slides in only when the
        // note just played had a count of 1.
        if (index == 0)
        {
            // MoveFrom jumps the text to animPoint and eases it back to its own position over 0.2
            // seconds.
            iTween.MoveFrom(animPointText.gameObject, iTween.Hash("position", animPoint.position, "time", 0.2f));
        }
        else if (musicAnim[index - 1] == 1)
        {

            iTween.MoveFrom(animPointText.gameObject, iTween.Hash("position", animPoint.position, "time", 0.2f));

        }

        // Rebuilds the row from scratch. For example, a count of 3 yields " · · · ".
        animPointText.text = " ";
        for (int i = 0; i < musicAnim[index]; i++)
        {
            animPointText.text += "· ";
        }

    }


    /// <summary>
    /// Meant to be called every frame. With the timer reset to 0 after each clip, clips come
    /// slightly more than 0.1 seconds apart, so a run from 14 lasts about 0.7 seconds.
    /// </summary>
    public void Listen()                      //做一个定时播放器，用来进行文字说明（视频展示）时的自动播放功能

    {
        timer += Time.deltaTime;
        // Once endClip reaches 7 the timer keeps growing, but nothing more plays.
        if (timer > 0.1f && endClip > 7)
        {
            PlayAudioEnd2();

            endClip--;
            timer = 0;
        }
    }

    public void PlayAudioEnd2()
    {
        // When muted, nothing plays, but Listen still decrements endClip, so a muted run uses up
        // its clips silently.
        if (isMute == true)
        {
            return;
        }

        if (tone == 0)
        {
            // Indexed directly by endClip with no offset, unlike PlayAudio, and played at 80% of
            // the current volume.
            audioSource.PlayOneShot(merge[endClip], volume * 0.8f);
        }
        else
        {
            audioSource.PlayOneShot(piano2[endClip], volume * 0.8f);

        }
    }

    public void Mute()                        //和其他菜单样式功能板相似

    {
        // The new state is applied to volume and text first and saved at the end.
        isMute = !isMute;
        if (isMute == true)
        {
            volume = 0;
            muteText.text = "已静音";
            // Hides the dot row because PlayAudio skips the animation while muted.
            animPointText.text = " ";
        }
        else
        {
            volume = 0.7f;
            muteText.text = "静音";
            if (isAnim == true)
            {
                animPointText.text = " ";
                // On unmute, the row for the current note is redrawn only if animation is on.
                for (int i = 0; i < musicAnim[index]; i++)
                {
                    animPointText.text += "· ";
                }
            }
            else
            {
                animPointText.text = "";
            }
        }

        // Stores 0 for muted and 1 for sound, the same inverted encoding Awake reads.
        PlayerPrefs.SetInt("mute", isMute == true ? 0 : 1);
    }

    /// <summary>
    /// 谱面功能板的实现
    /// </summary>
    /// 
    public void changeMusicNext()
    {
        // Wraps 27 to 1. changeMusicLast wraps 1 to 27.
        musicNum++;
        if (musicNum > musicCount)
        {
            musicNum = 1;
        }
        // Set back before SwitchMusic so the new score starts at its first note. The dot row is
        // not redrawn here.
        index = 0;
        SwitchMusic();
    }
    public void changeMusicLast()
    {
        musicNum--;
        if (musicNum <= 0)
        {
            musicNum = musicCount;
        }
        index = 0;
        SwitchMusic();
    }

    public void PlayModeSet()
    {
        // Modes 0 and 2 both restart the same score; they differ only in Start, where 2 restores
        // the saved song. Mode 1 draws a new random song, which can be the same one again.
        switch (PlayerPrefs.GetInt("MusicMode", 0))
        {
            case 0:
                index = 0;
                break;
            case 1:
                // Same draw as in Start, giving 1 to musicCount inclusive.
                musicNum = UnityEngine.Random.Range(1, musicCount + 1);
                SwitchMusic();
                index = 0;
                break;
            case 2:
                index = 0;
                break;
            default:
                break;

        }
    }

    public void MusicModeText()
    {
        // Only updates the label from the saved mode. After the mode pref changes, this must be
        // called again for the label to show it.
        switch (PlayerPrefs.GetInt("MusicMode", 0))
        {
            case 0:
                modeText.text = "本局 固定";
                break;
            case 1:
                modeText.text = "无限 随机";
                break;
            case 2:
                modeText.text = "永久 固定";
                break;
            default:
                break;

        }
    }
}
