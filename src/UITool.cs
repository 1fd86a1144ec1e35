/*
 * Static helpers for Unity UI code. The setters return early on null targets and skip the write
 * when the value already matches. The file also has time formatting, random picking, and label
 * builders. Those builders look up configuration in the CoreStaticData singleton and map enum
 * codes to fixed display text. The two level-condition label methods share one set of branches;
 * one joins the prefix and value with '|', and the other wraps the value in a red rich-text tag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using DG.Tweening;

public class UITool
{
    /// <summary>
    /// Replaces the button's runtime click listeners with a single wrapper around action. A null
    /// action just clears them. UnityEvent.RemoveAllListeners leaves listeners that were set up in
    /// the Inspector in place.
    /// </summary>
    public static void ResetBtnEvent(Button btn, System.Action action)
    {
        // Unity's overloaded == also treats a destroyed button as null, so destroyed objects are
        // skipped as well.
        if (btn == null || btn.gameObject == null)
        {
            return;
        }
        if (action == null)
        {
            btn.onClick.RemoveAllListeners();
            return;
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(delegate
        {
            if (action != null)
            {
                action();
            }
        });
    }

    public static void SetGameObjectActive(GameObject obj, bool value)
    {
        if (obj == null)
        {
            return;
        }
        // This compares activeSelf, not activeInHierarchy, so an object with an inactive parent
        // still counts as active and is left alone.
        if (obj.activeSelf == value)
        {
            return;
        }
        obj.SetActive(value);
    }
    /// <summary>
    /// The Transform and MonoBehaviour overloads add their own null check, then forward to the
    /// GameObject overload.
    /// </summary>
    public static void SetGameObjectActive(Transform obj, bool value)
    {
        if (obj == null)
        {
            return;
        }
        SetGameObjectActive(obj.gameObject, value);
    }
    public static void SetGameObjectActive(MonoBehaviour mono, bool value)
    {
        if (mono == null)
        {
            return;
        }
        SetGameObjectActive(mono.gameObject, value);
    }

    public static void SetBoxCollider2dInfo(BoxCollider2D collider, Vector2 offset, Vector3 size)
    {
        if (collider == null || collider.gameObject == null)
        {
            return;
        }
        collider.offset = offset;
        collider.size = size;
    }

    public static void SetText(Text text, string content)
    {
        if (text == null || text.gameObject == null)
        {
            return;
        }
        // The label is assigned only when it differs, so an unchanged label is not written again.
        if (text.text != content)
        {
            text.text = content;
        }
    }

    public static void SetTranPos(Transform tran, Vector3 pos, bool isWorld = false)
    {
        if (tran == null)
        {
            return;
        }
        if (isWorld)
        {
            tran.position = pos;
        }
        else
        {
            tran.localPosition = pos;
        }
    }

    public static void SetImg(Image img, string path, bool fixedSize = false)
    {
        if (img == null || string.IsNullOrEmpty(path))
        {
            return;
        }
        try
        {
            // The asset at path must carry a SpriteRenderer, because its sprite is what gets used.
            // If the load returns null, reading .sprite throws; the catch logs a warning, and the
            // image keeps its current sprite.
            Sprite sprite = Resources.Load<SpriteRenderer>(path).sprite;
            SetImg(img, sprite, fixedSize);
        }
        catch
        {
            Debug.LogWarning("can not find sprite : " + path);
        }
        
        // This runs even after a failed load, so the image is resized to whatever sprite it
        // already had.
        if (fixedSize)
        {
            img.SetNativeSize();
        }
    }

    public static void SetImg(Image img, Sprite sprite, bool fixedSize = false)
    {
        if(img == null)
        {
            return;
        }
        // A null sprite is allowed and clears the image.
        if(img.sprite != sprite)
        {
            img.sprite = sprite; 
        }

        if (fixedSize)
        {
            img.SetNativeSize();
        }
    }

    public static void SetImgColor(Image img, Color value)
    {
        if (img == null || img.gameObject==null)
        {
            return;
        }
        if (img.color != value) {
            img.color = value;
        }
    }

    public static void SetTextColor(Text txt, Color color)
    {
        if (txt == null || txt.gameObject == null)
        {
            return;
        }
        if (txt.color != color)
        {
            txt.color = color;
        }
    }

    /// <summary>
    /// Returns the last '/'-separated segment; for example, "ui/icon/coin" gives "coin", and "a/"
    /// gives an empty string. A null path throws at Contains.
    /// </summary>
    public static string GetLastPath(string path)
    {
        if (path.Contains("/"))
        {
            string[] strArr = path.Split('/');
            return strArr[strArr.Length - 1];
        }
        return path;
    }

    public static void InvokeAction(System.Action action)
    {
        if(action!=null)
        {
            action();
        }
    }

    /// <summary>
    /// Display width where any character that Encoding.Default encodes in more than one byte counts
    /// as 2, and every other character counts as 1. For example, "ab" gives 2. The result depends
    /// on which encoding Encoding.Default is on the platform.
    /// </summary>
    public static int GetStrLength(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        int length = 0;
        byte[] array;
        for (int i = 0; i < str.Length; i++)
        {
            array = Encoding.Default.GetBytes(str.Substring(i, 1));
            if (array.Length > 1)
            {
                length += 2;
            }
            else {
                length++;
            }
        }
        return length;
    }

    public static string GetHourTimeToString(int seconds)
    {
        int hour = seconds / 3600;
        // The division is done in int before the result is stored as a float, so the minutes are
        // whole numbers. For example, 3725 gives hour 1, min 125/60 = 2 and second 5, which
        // formats as "01:02:05".
        float min = (seconds - hour * 3600) / 60;
        float second = seconds % 60;
        string str = hour.ToString("00") + ":" + min.ToString("00") + ":" + second.ToString("00");
        return str;
    }
    /// <summary>
    /// Shows only the minutes within the current hour plus the seconds. For example, 3725 gives
    /// "02:05", because the hour is computed but not printed.
    /// </summary>
    public static string GetMinTimeToString(int seconds)
    {
        int hour = seconds / 3600;
        float min = (seconds - hour * 3600) / 60;
        float second = seconds % 60;
        string str = min.ToString("00") + ":" + second.ToString("00");
        return str;
    }

    public static string NoBreakingSpaceText(string str)
    {
        // Each ordinary space becomes U+00A0 (no-break space), so UI Text will not wrap a line at
        // those spaces. A null str throws.
        return str.Replace(" ","\u00A0");
    }

    public static List<int> GetRandomList(List<int> list,int count)
    {
        List<int> returnList = new List<int>();
        // An empty list or a count of 0 gives a new empty list.
        if (list.Count == 0 || count == 0) {
            return returnList;
        }
        // When count reaches the list size, the same list object is returned unshuffled, so a
        // caller that changes the result also changes the input.
        if (list.Count <= count) {
            return list;
        }
        // Picks without replacement from a copy, so the input stays unchanged and no position is
        // picked twice. For example, [1,2,3,4] with count 2 gives two distinct elements in random
        // order. A negative count skips the loop and returns an empty list.
        List<int> copyList = new List<int>();
        copyList.AddRange(list);
        for (int i = 0; i < count; i++)
        {
            int index = UnityEngine.Random.Range(0, copyList.Count);
            returnList.Add(copyList[index]);
            copyList.RemoveAt(index);
        }
        return returnList;
    }

    /// <summary>
    /// Reads the requirement by id, then builds a prefix word, a '|', and the value part. The list
    /// conditions join the names with '.' and skip ids that are missing from PanDic or RecipesDic.
    /// The count conditions print para[0] only. Unknown types return an empty string.
    /// </summary>
    public static string GetLevelCfgCondLabel(int id)
    {
        int type = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[id].type;
        int[] para = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[id].para;
        string str = string.Empty;
        switch ((LevelCfgCond)type)
        {
            case LevelCfgCond.Pan:
                str += "携带|";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().PanDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                break;
            case LevelCfgCond.OnlyPan:
                str += "只携带|";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().PanDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    

                }
                break;
            case LevelCfgCond.PanCount:
                str += "至少携带|" + para[0] + "种锅";
                break;
            case LevelCfgCond.RecipeCount:
                str += "至少携带|"+para[0]+"种菜谱";
                break;
            case LevelCfgCond.Recipe:
                str += "携带|";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().RecipesDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                break;
            case LevelCfgCond.RecipeLevel:
                // Here para[0] is a level that GetRecipeLevel turns into its level word.
                str = "携带|"+ GetRecipeLevel(para[0]) +"菜谱";
                break;
            case LevelCfgCond.OnlyRecipe:
                str += "只携带|";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().RecipesDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                break;
            case LevelCfgCond.RecipeCountLess:
                str += "最多携带|"+ para[0] + "种菜谱";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Same branches as GetLevelCfgCondLabel, but the value part sits inside
    /// &lt;color=#FF0000&gt;…&lt;/color&gt;, which Unity rich text renders in red. A change to the
    /// condition cases needs to be made in both methods.
    /// </summary>
    public static string GetLevelCfgCondLabelColor(int id)
    {
        int type = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[id].type;
        int[] para = SingleInstance<CoreStaticData>.GetInstance().LevelCfgReqDic[id].para;
        string str = string.Empty;
        switch ((LevelCfgCond)type)
        {
            case LevelCfgCond.Pan:
                str += "携带<color=#FF0000>";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().PanDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                str += "</color>";
                break;
            case LevelCfgCond.OnlyPan:
                str += "只携带<color=#FF0000>";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().PanDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().PanDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    

                }
                str += "</color>";
                break;
            case LevelCfgCond.PanCount:
                str += "至少携带<color=#FF0000>" + para[0] + "种锅</color>";
                break;
            case LevelCfgCond.RecipeCount:
                str += "至少携带<color=#FF0000>" + para[0] + "种菜谱</color>";
                break;
            case LevelCfgCond.Recipe:
                str += "携带<color=#FF0000>";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().RecipesDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                str += "</color>";
                break;
            case LevelCfgCond.RecipeLevel:
                str = "携带<color=#FF0000>" + GetRecipeLevel(para[0]) + "菜谱</color>";
                break;
            case LevelCfgCond.OnlyRecipe:
                str += "只携带<color=#FF0000>";
                for (int i = 0; i < para.Length; i++)
                {
                    if (SingleInstance<CoreStaticData>.GetInstance().RecipesDic.ContainsKey(para[i]))
                    {
                        str += SingleInstance<CoreStaticData>.GetInstance().RecipesDic[para[i]].name;
                        if (i < para.Length - 1)
                        {
                            str += ".";
                        }
                    }
                    
                }
                str += "</color>";
                break;
            case LevelCfgCond.RecipeCountLess:
                str += "最多携带<color=#FF0000>" + para[0] + "种菜谱</color>";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Maps a pass-condition type to fixed text. Unknown types give an empty string.
    /// </summary>
    public static string GetlevelCondLabel(int id)
    {
        int type = SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[id].type;
        int para = SingleInstance<CoreStaticData>.GetInstance().LevelPassReqDic[id].para;
        string str = string.Empty;
        switch ((LevelPassCond)type)
        {
            case LevelPassCond.ThiefCount:
                str = "不让强盗吃到菜";
                break;
            case LevelPassCond.TrashCount:
                str = "不使用垃圾桶";
                break;
            case LevelPassCond.CustomerLeave:
                str = "没有顾客生气离场";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Only the listed reward types get a label; any other type, such as Power or Decoration, gives
    /// an empty string.
    /// </summary>
    public static string GetRewardLabel(int id)
    {
        string str = string.Empty;
        int type = SingleInstance<CoreStaticData>.GetInstance().RewardDic[id].rewardType;
        switch ((RewardType)type)
        {
            case RewardType.Pan:
                str = "锅具";
                break;
            case RewardType.Recipe:
                str = "配方";
                break;
            case RewardType.Customer:
                str = "贵客";
                break;
            case RewardType.BattleItem:
                str = "战斗道具";
                break;
            case RewardType.Coin:
                str = "金币";
                break;
            case RewardType.Cash:
                str = "元宝";
                break;
            case RewardType.Chapter:
                str = "新的章节";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// The level word is appended directly after the recipe name with no separator. Levels outside
    /// 1–3 leave the bare name.
    /// </summary>
    public static string GetRecipeName(int id,int level)
    {
        string str = SingleInstance<CoreStaticData>.GetInstance().RecipesDic[id].name;
        switch (level)
        {
            case 1:
                str += "初级";
                break;
            case 2:
                str += "中级";
                break;
            case 3:
                str += "高级";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Unlike GetRecipeName, a level outside 1–3 falls back to the level-1 word rather than to
    /// nothing.
    /// </summary>
    public static string GetRecipeLevel(int level)
    {
        string str = "初级";
        switch (level)
        {
            case 1:
                str = "初级";
                break;
            case 2:
                str = "中级";
                break;
            case 3:
                str = "高级";
                break;
            default:
                break;
        }
        return str;
    }

    public static string GetChatLabel(int chatId)
    {
        string str = NoBreakingSpaceText(SingleInstance<CoreStaticData>.GetInstance().ChatDic[chatId].content);

        return str;
    }

    /// <summary>
    /// Gives the same names as GetRewardIcon for Cash, Coin and Power. Any other type gives an
    /// empty string.
    /// </summary>
    public static string GetMoneyImg(RewardType money)
    {
        switch (money)
        {
            case RewardType.Cash:
                return "cash";
            case RewardType.Coin:
                return "coin";
            case RewardType.Power:
                return "power";
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// The pool holds "npc4", "npc5" and "customer1s" through "customerNs", where N is
    /// CustomerDic.Count, and one entry is picked uniformly. For example, 3 customers give 5
    /// entries, each with a chance of 1/5. The starting value is always overwritten.
    /// </summary>
    public static string GetRandomNPCImage()
    {
        string targetNpcImage = "npc5";
        List<string> npcPool = new List<string>();
        npcPool.Add("npc4");
        npcPool.Add("npc5");
        for (int i = 1,max = SingleInstance<CoreStaticData>.GetInstance().CustomerDic.Count + 1; i < max; i++)
        {
            npcPool.Add("customer" + i+"s");
        }
        targetNpcImage = npcPool[UnityEngine.Random.Range(0, npcPool.Count)];
        return targetNpcImage;
    }

    /// <summary>
    /// Same as GetMoneyImg, with "decoration" added for Decoration. Other types give an empty
    /// string.
    /// </summary>
    public static string GetRewardIcon(RewardType type)
    {
        string str = string.Empty;
        switch (type)
        {
            case RewardType.Coin:
                str = "coin";
                break;
            case RewardType.Cash:
                str = "cash";
                break;
            case RewardType.Power:
                str = "power";
                break;
            case RewardType.Decoration:
                str = "decoration";
                break;
            default:
                break;
        }
        return str;
    }
}
