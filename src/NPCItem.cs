/*
 * Gives menu NPCs a shared life cycle and look. NpcItemBase waits, wanders between random points
 * with pauses, walks off at the nearer edge when its stay ends, and then raises onLeave. It also
 * shows a speech bubble that pops in and hides two seconds after the last line. The subclasses add
 * a sprite; guests and mystical NPCs also get a tip marker, and guest and diner bubbles are placed
 * relative to the sprite height.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine.UI;

/// <summary>
/// Shared walking behaviour: wait, wander to random points with pauses, then walk off screen at the
/// nearer edge and raise onLeave.
/// </summary>
public class NpcItemBase : MonoBehaviour
{
    public RectTransform tranThis;
    public Action onLeave;
    public Animator animatorNpc;
    public Button btnThis;

    public Transform tranTalk;
    public Text txtTalk;
    /// <summary>
    /// Seconds of wandering left. It counts down only after waitTime has run out, and reaching zero
    /// starts the exit.
    /// </summary>
    public float currExistTime = 20;

    /// <summary>
    /// Set once the exit walk begins, which stops all further timing in Update.
    /// </summary>
    bool liefEnd = false;
    bool isMoving = false;

    /// <summary>
    /// Captured once when the component is constructed, so later changes in resolution are not
    /// seen.
    /// </summary>
    float halfWidth = Screen.width * 0.5f;
    float tarX;

    public float waitTime = 3;
    float hideTime;
    bool inHiding;

    public virtual void Init()
    {
        HideTalk();
    }

    void Update()
    {
        if (!liefEnd)
        {
            CheckMoveTime();
        }
    }

    void CheckMoveTime()
    {
        // Phase one counts down waitTime and then enables the animator.
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0)
            {
                animatorNpc.enabled = true;
            }
        }
        else if (currExistTime > 0)
        {
            currExistTime -= Time.deltaTime;
            // No new wander target is picked while a guide runs, but a walk already in progress
            // still finishes.
            if (!isMoving && !SingleInstance<GuideDataManager>.GetInstance().IsInGuide)
            {
                tarX = GetRandomMovePoint();
                MoveTo(tarX, GetMoveTime(tranThis.anchoredPosition3D.x, tarX), null, true);
            }
        }
        else if (!liefEnd && !isMoving)
        {
            liefEnd = true;
            Level();
        }
    }

    void Level()
    {
        // An x of 0 counts as the right side. The target lies 150 units past the edge, so a width
        // of 1080 gives plus or minus 690.
        if (tranThis.anchoredPosition3D.x >= 0)
        {
            MoveTo(halfWidth + 150, GetMoveTime(tranThis.anchoredPosition3D.x, halfWidth + 150), OnLeavel, false);
        }
        else
        {
            MoveTo(-halfWidth - 150 , GetMoveTime(tranThis.anchoredPosition3D.x, -halfWidth - 150), OnLeavel, false);
        }
    }

    /// <summary>
    /// An NPC on the left half (x &lt;= 0) gets a target from 1 to halfWidth-1, and one on the
    /// right half gets a target from -(halfWidth-1) to 0, so each wander crosses the centre.
    /// </summary>
    float GetRandomMovePoint()
    {
        float _temp = 0;
        if (tranThis.anchoredPosition3D.x < -halfWidth)
        {
            _temp = UnityEngine.Random.Range(1, (int)halfWidth);
        }
        else if (tranThis.anchoredPosition3D.x <= 0)
        {
            _temp = UnityEngine.Random.Range(1, (int)halfWidth);
        }
        else if (tranThis.anchoredPosition3D.x > halfWidth)
        {
            _temp = UnityEngine.Random.Range(0, (int)halfWidth) * -1;
        }
        else if (tranThis.anchoredPosition3D.x > 0)
        {
            _temp = UnityEngine.Random.Range(0, (int)halfWidth) * -1;
        }
        return _temp;
    }

    /// <summary>
    /// Speed is fixed at 150 units per second, so 300 units take 2 seconds.
    /// </summary>
    float GetMoveTime(float from, float to)
    {
        return Math.Abs(to - from) / 150;
    }

    void MoveTo(float x, float time, Action onComplete, bool needStand = true)
    {
        isMoving = true;
        // The callback runs before the stand pause. The exit walk passes needStand false, which
        // leaves isMoving true. An inactive object also skips the pause and keeps isMoving true.
        tranThis.DOAnchorPosX(x, time).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                if (needStand && gameObject.activeInHierarchy)
                {
                    StartCoroutine(Stand(() => { isMoving = false; }));
                }
            });
    }

    IEnumerator Stand(Action action)
    {
        // Integer Random.Range gives a pause of 1 to 7 whole seconds.
        int _time = UnityEngine.Random.Range(1, 8);
        yield return new WaitForSeconds(_time);
        if (action != null)
        {
            action();
        }
    }

    void OnLeavel()
    {
        // The animator stops before onLeave, which may destroy this object.
        animatorNpc.enabled = false;
        if (onLeave != null)
            onLeave();
    }

    public void NpcTalk(string content)
    {
        UITool.SetGameObjectActive(tranTalk, true);
        UITool.SetText(txtTalk, content);
        // The bubble grows from near zero to 1.3 in 0.08 s, then settles to 1 in 0.05 s.
        tranTalk.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        tranTalk.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.08f).OnComplete(()=>{
            tranTalk.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.05f);
        });
        // Each line resets the 2-second timer. The inHiding flag allows only one hide coroutine at
        // a time, so quick lines extend the same bubble.
        hideTime = 2;
        if (!inHiding)
        {
            StartCoroutine(TimeToHideChat());
        }
    }

    void HideTalk()
    {
        UITool.SetGameObjectActive(tranTalk, false);
        inHiding = false;
    }

    IEnumerator TimeToHideChat()
    {
        inHiding = true;
        while (hideTime > 0)
        {
            hideTime -= Time.deltaTime;
            yield return 0;
        }
        inHiding = false;
        HideTalk();
    }
}

public class GuestNpcItem : NpcItemBase
{
    public Image imgThis;
    public Transform tranTips;

    public override void Init()
    {
        base.Init();
    }


    public void SetImage(string name)
    {
        // The bubble and the tip are placed at the image height minus 120, read after SetImg has
        // run.
        UITool.SetImg(imgThis, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Npc), true);
        (tranTalk as RectTransform).anchoredPosition3D = new Vector3(0, imgThis.rectTransform.sizeDelta.y - 120, 0);
        (tranTips as RectTransform).anchoredPosition3D = new Vector3(0, imgThis.rectTransform.sizeDelta.y - 120, 0);
    }

    public void SetTips(bool show)
    {
        UITool.SetGameObjectActive(tranTips, show);
    }
}

public class MysticalNpcItem : NpcItemBase
{
    public Image imgThis;
    public Transform tranTips;
    public void SetImage(string name)
    {
        // Unlike the guest version, this does not move the bubble or the tip.
        UITool.SetImg(imgThis, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Npc), true);
    }

    public void SetTips(bool show)
    {
        UITool.SetGameObjectActive(tranTips, show);
    }
}

public class NormalNpcItem : NpcItemBase
{
    public Image imgThis;
    public override void Init()
    {
        base.Init();
    }
    public void SetImage(string name)
    {
        // The bubble is placed at the image height minus 120, read after SetImg has run.
        UITool.SetImg(imgThis, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Npc), true);
        (tranTalk as RectTransform).anchoredPosition3D = new Vector3(0, imgThis.rectTransform.sizeDelta.y - 120, 0);
        (tranTalk as RectTransform).anchoredPosition3D = new Vector3(0, imgThis.rectTransform.sizeDelta.y - 120, 0);
    }
}
