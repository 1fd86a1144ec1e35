using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A thief walking across the battle from left to right. Its collider on layer battleThief (the
/// circle of its sight) takes the dishes that touch it; burnt dishes hurt it.
/// </summary>
public class ThiefItem : MonoBehaviour
{
    public RectTransform tranThis;
    public int screenWidth;
    public Image imgCircle;
    public Image imgThiefItem;
    int hp;
    bool isClear = false;

    // A burnt dish takes 10, so type 1 goes at the first one and type 2 at the second.
    public void Init(int type)
    {
        hp = 10 * type;
    }

    // Walks at 150 units per second, like the guests, to 200 units past the right edge.
    public void Move()
    {
        float x = screenWidth * .5f + 200f;
        tranThis.DOAnchorPosX(x, (x - tranThis.anchoredPosition3D.x) / 150).OnComplete(Clear);
    }

    public void ReduceHP(int value)
    {
        hp -= value;
        if (hp <= 0)
        {
            Clear();
        }
    }

    void Clear()
    {
        if (isClear)
        {
            return;
        }
        isClear = true;
        SingleInstance<Battle>.GetInstance().battleCtrl.ThiefClear();
        Destroy(gameObject);
    }
}
