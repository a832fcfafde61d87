using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tile on the screen: shows its number's sprite from the style set and plays the short
/// appear, slide and pop effects, each ending with the tile on its cell at scale 1.
/// </summary>
public class NumberSprite : MonoBehaviour
{
    public Manager manager;//关卡配置
    Image image;

    public void Init(int number, Vector3 position, float width)//初始化方块
    {
        image = GetComponent<Image>();
        SetImage(number);
        transform.position = position;
        GetComponent<RectTransform>().sizeDelta = new Vector2(width, width);
    }

    public void SetImage(int number)//设置数字图片
    {
        image.sprite = manager.GetImage(number);
    }

    public void CreateEffect()//生成动画
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f));
    }

    public void MoveEffect(Vector3 position)//移动动画
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 0.1f));
    }

    public void MergeEffect()//合并动画
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1f), "time", 0.1f));
    }
}
