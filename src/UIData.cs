/*
 * Payload classes, all derived from UIDataBase, that are handed to UICenter.ShowUIWithData to
 * configure a panel. Each class holds only public fields, and its constructors pick a mode by
 * which fields they fill. UIDataWarnPage sets viewType and the matching callbacks. UIDataGuide
 * fills target buttons and transforms in several shapes. UIDataReward and UIDataChapter use
 * sentinel values to mark which fields apply.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Empty common base so that any of the payloads below can be passed where a UIDataBase is
/// expected.
/// </summary>
public class UIDataBase
{
    
}

public class UIDataWarnPage : UIDataBase
{
    /// <summary>
    /// 1.关闭
    /// 2.确定/取消
    /// </summary>
    public int viewType;
    public string title;
    public string content;
    public Action onSure;
    public Action onCancel;
    public Action onClose;

    /// <summary>
    /// These defaults stay in place unless the six-argument constructor overwrites them.
    /// </summary>
    public string sureBtnText = "确认";
    public string cancelBtnText = "取消";

    public UIDataWarnPage(string title, string content, Action onSure, Action onCancel)
    {
        this.viewType = 2;
        this.title = title;
        this.content = content;
        this.onSure = onSure;
        this.onCancel = onCancel;
        // The callbacks of the other mode are set to null so that each page carries only the
        // callbacks its viewType uses.
        this.onClose = null;
    }

    public UIDataWarnPage(string title, string content,string sureBtnText,string cancelBtnText, Action onSure, Action onCancel)
    {
        this.viewType = 2;
        this.title = title;
        this.content = content;
        this.onSure = onSure;
        this.onCancel = onCancel;
        this.sureBtnText = sureBtnText;
        this.cancelBtnText = cancelBtnText;
        this.onClose = null;
    }

    public UIDataWarnPage(string title, string content, Action onClose)
    {
        this.viewType = 1;
        this.title = title;
        this.content = content;
        this.onSure = null;
        this.onCancel = null;
        this.onClose = onClose;
    }
}

public class UIDataGuide : UIDataBase
{
    public int index;
    /// <summary>
    /// Initialised here so the single-target constructors can Add to them. The list-taking
    /// constructor replaces them with the caller's own list objects, so later changes by the caller
    /// show up here.
    /// </summary>
    public List<Button> tarButtons = new List<Button>();
    public List<Transform> tarTransform = new List<Transform>();
    public Transform tranFingerMoveOrgin;
    public Transform tranFingerMoveTar;
    /// <summary>
    /// The field default and every constructor's sort default are both 49. The finger-move
    /// constructor has no sort parameter, so it keeps this field default.
    /// </summary>
    public int sortingOrder = 49;
    public Action onStart;
    public GuideEndType endType = GuideEndType.Wait2Tap;
    public float delay = 0;

    public UIDataGuide(int index, List<Button> btns, List<Transform> trans, GuideEndType type, Action start, float delay, int sort = 49)
    {
        this.index = index;
        // Null arguments leave these fields null rather than as empty lists.
        this.tarButtons = btns;
        this.tarTransform = trans;
        this.endType = type;
        this.sortingOrder = sort;
        this.onStart = start;
        this.delay = delay;
    }
    public UIDataGuide(int index, Button btn, Transform tran, GuideEndType type, Action start, float delay, int sort = 49)
    {
        this.index = index;
        this.tarButtons.Add(btn);
        this.tarTransform.Add(tran);
        this.endType = type;
        this.sortingOrder = sort;
        this.onStart = start;
        this.delay = delay;
    }

    /// <summary>
    /// The button's own transform is used as the highlighted transform, so a null btn throws here.
    /// </summary>
    public UIDataGuide(int index, Button btn, GuideEndType type, Action start, float delay, int sort = 49)
    {
        this.index = index;
        this.tarButtons.Add(btn);
        this.tarTransform.Add(btn.transform);
        this.endType = type;
        this.sortingOrder = sort;
        this.onStart = start;
        this.delay = delay;
    }

    /// <summary>
    /// No targets are added, so both lists stay empty.
    /// </summary>
    public UIDataGuide(int index, GuideEndType type, Action start, float delay, int sort = 49)
    {
        this.index = index;
        this.endType = type;
        this.sortingOrder = sort;
        this.onStart = start;
        this.delay = delay;
    }

    /// <summary>
    /// Used for a finger moving between two points. It always ends with Wait4Msg, with no onStart,
    /// a delay of 0 and sortingOrder 49.
    /// </summary>
    public UIDataGuide(int index, Transform orgin, Transform tar)
    {
        this.index = index;
        this.endType = GuideEndType.Wait4Msg;
        this.tranFingerMoveOrgin = orgin;
        this.tranFingerMoveTar = tar;
    }
}

public class UIDataSettle : UIDataBase
{
    public bool isSendReward;
    public UIDataSettle(bool isReward)
    {
        isSendReward = isReward;
    }
}

public class UIDataReward : UIDataBase
{
    public int[] rewardId;
    /// <summary>
    /// 0 means rewardId holds the rewards, and 1 means recipe holds the recipe id. The recipe
    /// constructor also sets rewardId to an empty array, so it is never null on that path.
    /// </summary>
    public int type;
    public int recipe;
    public UIDataReward(int[] id)
    {
        rewardId = id;
        type = 0;
        recipe = 0;
    }
    public UIDataReward(int recipe)
    {
        this.recipe = recipe;
        this.type = 1;
        this.rewardId = new int[0];
    }
}

public class UIDataGuest : UIDataBase
{
    public int guestId;
    public UIDataGuest(int id)
    {
        guestId = id;
    }
}

public class UIDataChapter : UIDataBase
{
    public int chapterId;

    /// <summary>
    /// -1 marks that no customer is involved. Only the four-argument constructor sets a real
    /// customer id and needAddRelation.
    /// </summary>
    public int customerId = -1;

    public bool needAddRelation = false;
    public System.Action onComplete;

    public UIDataChapter(int id,System.Action onComplete = null)
    {
        customerId = -1;
        chapterId = id;
        this.onComplete = onComplete;
    }

    public UIDataChapter(int id,int customerId,bool needAddRelation, System.Action onComplete = null)
    {
        this.customerId = customerId;
        chapterId = id;
        this.onComplete = onComplete;
        this.needAddRelation = needAddRelation;
    }
}

public class UIDataGuideLabel : UIDataBase
{
    public int index;
    public int type;//0.无名字 1.有名字
    public string title;
    public List<string> content = new List<string>();

    public UIDataGuideLabel(int index, int type, List<string> content,string title = "")
    {
        this.index = index;
        this.type = type;
        this.content = content;
        this.title = title;
    }
}

public class UIDataShare : UIDataBase
{
    public int id;
    public int level;

    public UIDataShare(int id, int level)
    {
        this.id = id;
        this.level = level;
    }
}

/// <summary>
/// The recipe the upgrade screen opens on.
/// </summary>
public class UIDataUpdateRecipe : UIDataBase
{
    public int id;

    public UIDataUpdateRecipe(int id)
    {
        this.id = id;
    }
}

public class UIDataModUnlock : UIDataBase
{
    public int id;
    /// <summary>
    /// Holds the reference passed in, not a copy.
    /// </summary>
    public ModLockItem item;

    public UIDataModUnlock(int id, ModLockItem item)
    {
        this.id = id;
        this.item = item;
    }
}

public class UIDataGoods : UIDataBase
{
    public int btnState;

    public UIDataGoods(int btnState)
    {
        this.btnState = btnState;
    }
}
public class UIDataMysticalStore : UIDataBase
{
    public Transform btnMysticalStore;

    public UIDataMysticalStore(Transform btnMysticalStore)
    {
        this.btnMysticalStore = btnMysticalStore;
    }
}
