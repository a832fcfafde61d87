/*
 * Recolors a fixed set of UI images and texts in one of four themes chosen by the "color" player
 * preference: three fixed palettes built in Awake, and a custom palette held as five
 * hue/saturation/value triples, one per screen part. Awake loads the triples from PlayerPrefs and
 * applies the current theme, and ChangeColors reapplies it later. colorArea picks which part the
 * sliders edit: 0 area images, 1 buttons, 2 map, 3 panel, 4 texts. SelectArea pushes that part's
 * triple into the sliders, ChangeH/ChangeS/ChangeV write slider values back and repaint that part,
 * and SaveColorData persists only the selected part.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorStyle : MonoBehaviour
{
    public Image[] imageArea;//方块、背景
    public Image[] imageButton;
    public Image imageMap;
    public Image imagePanel;
    public Text[] textArr;
	
	public Slider fillH;//色调slider
    public Slider fillS;//饱和度slider
    public Slider fillV;//明度slider

    /// <summary>
    /// Custom HSV triples, each component in the 0–1 range Color.HSVToRGB expects: a feeds area
    /// images, b buttons, m the map, p the panel, t the texts. These starting values are replaced
    /// in Awake by stored or default ones.
    /// </summary>
    private float aH = 0.5f;
    private float aS = 0.5f;
    private float aV = 0.5f;

    private float bH = 0.5f;
    private float bS = 0.5f;
    private float bV = 0.5f;

    private float mH = 0.5f;
    private float mS = 0.5f;
    private float mV = 0.5f;

    private float pH = 0.5f;
    private float pS = 0.5f;
    private float pV = 0.5f;

    private float tH = 0.5f;
    private float tS = 0.5f;
    private float tV = 0.5f;

    /// <summary>
    /// Filled once in Awake; the fixed-theme methods only read them.
    /// </summary>
    private Color colorAreaBlue;//屏幕方块蓝色
    private Color colorButtonBlue;//按键蓝色
    private Color colorMapBlue;//地图蓝色
    private Color colorPanelBlue;//背景蓝色
    private Color colorTextBlue;//文字蓝色

    private Color colorAreaPink;//屏幕方块粉色
    private Color colorButtonPink;//按键粉色
    private Color colorMapPink;//地图粉色
    private Color colorPanelPink;//背景粉色
    private Color colorTextPink;//文字粉色

    private Color colorAreaBlack;//屏幕方块黑色
    private Color colorButtonBlack;//按键黑色
    private Color colorMapBlack;//地图黑色
    private Color colorPanelBlack;//背景黑色
    private Color colorTextBlack;//文字黑色

    /// <summary>
    /// Recomputed from the HSV triples on every apply, so these only hold the latest conversion.
    /// </summary>
    private Color colorAreaCustom;//屏幕方块自定义色
    private Color colorButtonCustom;//按键自定义色
    private Color colorMapCustom;//地图自定义色
    private Color colorPanelCustom;//背景自定义色
    private Color colorTextCustom;//文字自定义色

    /// <summary>
    /// Selects the part edited by the sliders and saved by SaveColorData; a value outside 0–4
    /// matches no switch case, so edits and saves then do nothing.
    /// </summary>
    [HideInInspector] public int colorArea;//选取目前色调0-4

    void Awake()
    {
        #region 蓝色
        // Components are 8-bit channel values divided by 255 into Unity's 0–1 range; the float
        // cast avoids integer division, e.g. 62/255 would give 0 while (float)62/255 gives about
        // 0.243.
        colorAreaBlue = new Color((float)62 / 255, (float)203 / 255, (float)209 / 255);
        colorButtonBlue = new Color((float)130 / 255, (float)218 / 255, (float)221 / 255);
        colorMapBlue = new Color((float)213 / 255, 1, (float)254 / 255);
        colorPanelBlue = new Color((float)69 / 255, (float)167 / 255, (float)167 / 255);
        colorTextBlue = new Color(1, 1, 1);
        #endregion
        #region 粉色
        colorAreaPink = new Color((float)253 / 255, (float)116 / 255, (float)161 / 255);
        colorButtonPink = new Color(1, (float)148 / 255, (float)175 / 255);
        colorMapPink = new Color(1, (float)213 / 255, (float)242 / 255);
        colorPanelPink = new Color((float)157 / 255, (float)71 / 255, (float)103 / 255);
        colorTextPink = new Color(1, 1, 1);
        #endregion
        #region 黑色
        colorAreaBlack = new Color((float)135 / 255, (float)135 / 255, (float)135 / 255);
        colorButtonBlack = new Color((float)168 / 255, (float)168 / 255, (float)168 / 255);
        colorMapBlack = new Color((float)181 / 255, (float)181 / 255, (float)181 / 255);
        colorPanelBlack = new Color((float)96 / 255, (float)96 / 255, (float)96 / 255);
        colorTextBlack = new Color(1, 1, 1);
        #endregion
        // Missing keys give grey defaults, with hue and saturation 0 and only value set, so the
        // area starts as HSVToRGB(0, 0, 0.65) = (0.65, 0.65, 0.65) and the panel and texts start
        // white at value 1.
        aH=PlayerPrefs.GetFloat("AH", 0);
        aS = PlayerPrefs.GetFloat("AS", 0);
        aV = PlayerPrefs.GetFloat("AV", 0.65f);

        bH = PlayerPrefs.GetFloat("BH", 0);
        bS = PlayerPrefs.GetFloat("BS", 0);
        bV = PlayerPrefs.GetFloat("BV", 0.73f);

        mH = PlayerPrefs.GetFloat("MH", 0);
        mS = PlayerPrefs.GetFloat("MS", 0);
        mV = PlayerPrefs.GetFloat("MV", 0.85f);

        pH = PlayerPrefs.GetFloat("PH", 0);
        pS = PlayerPrefs.GetFloat("PS", 0);
        pV = PlayerPrefs.GetFloat("PV", 1);

        tH = PlayerPrefs.GetFloat("TH", 0);
        tS = PlayerPrefs.GetFloat("TS", 0);
        tV = PlayerPrefs.GetFloat("TV", 1);
        // The theme string defaults to "Blue" when unset; any unrecognized string matches no
        // branch and leaves the colors assigned in the editor. ChangeColors repeats this same
        // chain.
        if (PlayerPrefs.GetString("color", "Blue") == "Blue")
        {
            SetColorBlue();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Pink")
        {
            SetColorPink();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Black")
        {
            SetColorBlack();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Custom")
        {
            SetColorCustom();
        }
    }

    /// <summary>
    /// Applies the blue palette to every area image, button and text, then to the single panel and
    /// map images; the other fixed-theme methods follow the same order with their own palette.
    /// </summary>
    public void SetColorBlue()
    {
        foreach (var item in imageArea)
        {
            item.color = colorAreaBlue;
        }
        foreach(var item in imageButton){
            item.color = colorButtonBlue;
        }
        foreach(var item in textArr){
            item.color = colorTextBlue;
        }
        imagePanel.color = colorPanelBlue;
        imageMap.color = colorMapBlue;
    }

    public void SetColorPink()
    {
        foreach (var item in imageArea)
        {
            item.color = colorAreaPink;
        }
        foreach (var item in imageButton)
        {
            item.color = colorButtonPink;
        }
        foreach (var item in textArr)
        {
            item.color = colorTextPink;
        }
        imagePanel.color = colorPanelPink;
        imageMap.color = colorMapPink;
    }
	
	  public void SetColorBlack()
    {
        foreach (var item in imageArea)
        {
            item.color = colorAreaBlack;
        }
        foreach (var item in imageButton)
        {
            item.color = colorButtonBlack;
        }
        foreach (var item in textArr)
        {
            item.color = colorTextBlack;
        }
        imagePanel.color = colorPanelBlack;
        imageMap.color = colorMapBlack;
    }

    /// <summary>
    /// Converts all five triples first and then applies them, so the custom theme shows what Awake
    /// read from PlayerPrefs plus any slider edits made since.
    /// </summary>
    public void SetColorCustom()
    {
        colorAreaCustom = Color.HSVToRGB(aH, aS, aV);
        colorButtonCustom = Color.HSVToRGB(bH, bS, bV);
        colorMapCustom = Color.HSVToRGB(mH, mS, mV);
        colorPanelCustom = Color.HSVToRGB(pH, pS, pV);
        colorTextCustom =Color.HSVToRGB(tH,tS,tV);
        foreach (var item in imageArea)
        {
            item.color = colorAreaCustom;
        }
        foreach (var item in imageButton)
        {
            item.color = colorButtonCustom;
        }
        foreach (var item in textArr)
        {
            item.color = colorTextCustom;
        }
        imagePanel.color = colorPanelCustom;
        imageMap.color = colorMapCustom;
    }
    
    /// <summary>
    /// Reapplies whichever theme is stored; because SelectArea calls this, choosing a part while a
    /// fixed theme is active repaints that fixed palette rather than the custom colors.
    /// </summary>
    public void ChangeColors()//根据背景色调改变色调
    {
        if (PlayerPrefs.GetString("color", "Blue") == "Blue")
        {
            SetColorBlue();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Pink")
        {
            SetColorPink();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Black")
        {
            SetColorBlack();
        }
        else if (PlayerPrefs.GetString("color", "Blue") == "Custom")
        {
            SetColorCustom();
        }
    }
	
	/// <summary>
	/// Recomputes and applies only the part named by colorArea from its current triple, leaving the
	/// other four parts untouched.
	/// </summary>
	public void CustomChangeColor()
    {
        switch (colorArea)
        {
            case 0:
                colorAreaCustom = Color.HSVToRGB(aH, aS, aV);
                foreach (var item in imageArea)
                {
                    item.color = colorAreaCustom;
                }
                break;
            case 1:
                colorButtonCustom = Color.HSVToRGB(bH, bS, bV);
                foreach (var item in imageButton)
                {
                    item.color = colorButtonCustom;
                }
                break;
            case 2:
                colorMapCustom = Color.HSVToRGB(mH, mS, mV);
                imageMap.color = colorMapCustom;
                break;
            case 3:
                colorPanelCustom = Color.HSVToRGB(pH, pS, pV);
                imagePanel.color = colorPanelCustom;
                break;
            case 4:
                colorTextCustom = Color.HSVToRGB(tH, tS, tV);
                foreach (var item in textArr)
                {
                    item.color = colorTextCustom;
                }
                break;
        }
    }

    /// <summary>
    /// Stores the new hue in the selected part's triple and repaints that part at once; num is used
    /// as-is, so it must already lie in 0–1. For example, with colorArea 3 and num 0.5, pH becomes
    /// 0.5 and the panel gets HSVToRGB(0.5, pS, pV).
    /// </summary>
    public void ChangeH(float num)//色调
    {
        switch (colorArea)
        {
            case 0:
                aH = num;
                colorAreaCustom = Color.HSVToRGB(aH, aS, aV);
                foreach (var item in imageArea)
                {
                    item.color = colorAreaCustom;
                }
                break;
            case 1:
                bH = num;
                colorButtonCustom = Color.HSVToRGB(bH, bS, bV);
                foreach (var item in imageButton)
                {
                    item.color = colorButtonCustom;
                }
                break;
            case 2:
                mH = num;
                colorMapCustom = Color.HSVToRGB(mH, mS, mV);
                imageMap.color = colorMapCustom;
                break;
            case 3:
                pH = num;
                colorPanelCustom = Color.HSVToRGB(pH, pS, pV);
                imagePanel.color = colorPanelCustom;
                break;
            case 4:
                tH = num;
                colorTextCustom = Color.HSVToRGB(tH, tS, tV);
                foreach (var item in textArr)
                {
                    item.color = colorTextCustom;
                }
                break;
        }
        // Recomputes the same selected part once more from its triple.
        CustomChangeColor();
    }
    /// <summary>
    /// Same pattern as ChangeH but writes the saturation component, and has no trailing
    /// CustomChangeColor call.
    /// </summary>
    public void ChangeS(float num)//饱和度
    {
        switch (colorArea)
        {
            case 0:
                aS = num;
                colorAreaCustom = Color.HSVToRGB(aH, aS, aV);
                foreach (var item in imageArea)
                {
                    item.color = colorAreaCustom;
                }
                break;
            case 1:
                bS = num;
                colorButtonCustom = Color.HSVToRGB(bH, bS, bV);
                foreach (var item in imageButton)
                {
                    item.color = colorButtonCustom;
                }
                break;
            case 2:
                mS = num;
                colorMapCustom = Color.HSVToRGB(mH, mS, mV);
                imageMap.color = colorMapCustom;
                break;
            case 3:
                pS = num;
                colorPanelCustom = Color.HSVToRGB(pH, pS, pV);
                imagePanel.color = colorPanelCustom;
                break;
            case 4:
                tS = num;
                colorTextCustom = Color.HSVToRGB(tH, tS, tV);
                foreach (var item in textArr)
                {
                    item.color = colorTextCustom;
                }
                break;
        }
    }

    /// <summary>
    /// Same pattern as ChangeH but writes the value component, so num 0 gives black for any hue and
    /// saturation.
    /// </summary>
    public void ChangeV(float num)//明度
    {
        switch (colorArea)
        {
            case 0:
                aV = num;
                colorAreaCustom = Color.HSVToRGB(aH, aS, aV);
                foreach (var item in imageArea)
                {
                    item.color = colorAreaCustom;
                }
                break;
            case 1:
                bV = num;
                colorButtonCustom = Color.HSVToRGB(bH, bS, bV);
                foreach (var item in imageButton)
                {
                    item.color = colorButtonCustom;
                }
                break;
            case 2:
                mV = num;
                colorMapCustom = Color.HSVToRGB(mH, mS, mV);
                imageMap.color = colorMapCustom;
                break;
            case 3:
                pV = num;
                colorPanelCustom = Color.HSVToRGB(pH, pS, pV);
                imagePanel.color = colorPanelCustom;
                break;
            case 4:
                tV = num;
                colorTextCustom = Color.HSVToRGB(tH, tS, tV);
                foreach (var item in textArr)
                {
                    item.color = colorTextCustom;
                }
                break;
        }
    }
    /// <summary>
    /// Random.Range with integer bounds excludes the upper one, so each draw is 0..100 and dividing
    /// by 100f gives 0.00..1.00 in steps of 0.01; e.g. draws 25, 80, 100 give HSVToRGB(0.25, 0.8,
    /// 1). Only the selected part changes, then SelectArea moves the sliders to the new values and
    /// reapplies the stored theme.
    /// </summary>
    public void RandomColor()//随机
    {
        ChangeH(Random.Range(0, 101) / 100f);
        ChangeS(Random.Range(0, 101) / 100f);
        ChangeV(Random.Range(0, 101) / 100f);
        SelectArea(colorArea);
    }

    /// <summary>
    /// Writes only the selected part's three components, under keys whose first letter names the
    /// triple (A, B, M, P, T) and second the component; edits to other parts stay in memory and are
    /// lost on reload unless saved while that part is selected.
    /// </summary>
    public void SaveColorData()//保存自定义色调
    {
        switch(colorArea){
            case 0:
                PlayerPrefs.SetFloat("AH",aH);
                PlayerPrefs.SetFloat("AS", aS);
                PlayerPrefs.SetFloat("AV",aV);
                break;
            case 1:
                PlayerPrefs.SetFloat("BH",bH);
                PlayerPrefs.SetFloat("BS",bS);
                PlayerPrefs.SetFloat("BV",bV);
                break;
            case 2:
                 PlayerPrefs.SetFloat("MH",mH);
                 PlayerPrefs.SetFloat("MS", mS);
	             PlayerPrefs.SetFloat("MV",mV);
                 break;
            case 3:
                 PlayerPrefs.SetFloat("PH",pH);
                 PlayerPrefs.SetFloat("PS", pS);
	             PlayerPrefs.SetFloat("PV",pV);
                 break;
            case 4:
                PlayerPrefs.SetFloat("TH",tH);
                PlayerPrefs.SetFloat("TS", tS);
	            PlayerPrefs.SetFloat("TV",tV);
                break;
        }
    }

    /// <summary>
    /// Switches the edited part and loads its triple into the three sliders so they show that
    /// part's values; an index outside 0–4 still sets colorArea but leaves the sliders as they
    /// were.
    /// </summary>
    public void SelectArea(int index)
    {
        colorArea = index;
        switch (colorArea)
        {
            case 0:
                fillH.value = aH;
                fillS.value = aS;
                fillV.value = aV;
                break;
            case 1:
                fillH.value = bH;
                fillS.value = bS;
                fillV.value = bV;
                break;
            case 2:
                fillH.value = mH;
                fillS.value = mS;
                fillV.value = mV;
                break;
            case 3:
                fillH.value = pH;
                fillS.value = pS;
                fillV.value = pV;
                break;
            case 4:
                fillH.value = tH;
                fillS.value = tS;
                fillV.value = tV;
                break;
        }
		ChangeColors();
    }
}
