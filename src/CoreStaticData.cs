/*
 * Loads every static config table once, when the singleton is built, and exposes each table as an
 * int-keyed dictionary, a list, or both. All getters return the stored collection objects, not
 * copies, so one caller's change is seen by every other reader. Other managers read these tables
 * directly. For example, PlayerDataManager resolves reward ids through RewardDic, and
 * RechargeManager searches RechargeList.
 */
using System.Collections.Generic;

public class CoreStaticData : SingleInstance<CoreStaticData> {

    /// <summary>
    /// C# runs the field initializers before this body, so each empty collection created below is
    /// replaced here straight away. Fields marked readonly can be assigned only in initializers and
    /// constructors. The tables therefore cannot be reloaded later on this instance.
    /// </summary>
    public CoreStaticData() {
        panDic = Pan.GetJsonDic();
        propDic = Prop.GetJsonDic();
        recipesDic = Recipes.GetJsonDic();
        // The list and the dictionary for one table come from separate loader calls, so they are
        // two distinct collection objects.
        recipesList = Recipes.GetJsonList();
        levelDic = Level.GetJsonDic();
        levelList = Level.GetJsonList();
        battleItemDic = BattleItem.GetJsonDic();
        battleItemList = BattleItem.GetJsonList();
        customerDic = Customer.GetJsonDic();
        customerLikeDic = CustomerLike.GetJsonDic();
        customerList = Customer.GetJsonList();
        decorationSuitDic = DecorationSuit.GetJsonDic();
        decorationSuitList = DecorationSuit.GetJsonList();
        decorationDic = Decoration.GetJsonDic();
        decorationList = Decoration.GetJsonList();
        // GetReward checks this table first and silently ignores reward ids that are missing from
        // it.
        rewardDic = Reward.GetJsonDic();
        levelPassReqDic = LevelPassReq.GetJsonDic();
        levelCfgReqDic = LevelCfgReq.GetJsonDic();
        chapterDic = Chapter.GetJsonDic();
        chapterList = Chapter.GetJsonList();
        chatDic = Chat.GetJsonDic();
        soundDic = Sound.GetJsonDic();
        descDic = Desc.GetJsonDic();
        // RechargeManager scans this list in order for both goodsId and id lookups. If two entries
        // share a key, the earlier one wins.
        rechargeList = Recharge.GetJsonList();
        rechargeDic = Recharge.GetJsonDic();
    }

    #region 平底锅
    /// <summary>
    /// This empty dictionary lasts only until the constructor assigns the loaded table. The same
    /// holds for every collection field below.
    /// </summary>
    private readonly Dictionary<int, Pan> panDic = new Dictionary<int, Pan>();
    /// <summary>
    /// 平底锅 静态数据
    /// </summary>
    public Dictionary<int, Pan> PanDic {
        get {
            // Returns the stored dictionary itself. Adding or removing entries changes the table
            // for the rest of the game session.
            return panDic;
        }
    }
    #endregion

    #region 技能
    private readonly Dictionary<int, Prop> propDic = new Dictionary<int, Prop>();
    /// <summary>
    /// 技能 静态数据
    /// </summary>
    public Dictionary<int, Prop> PropDic {
        get {
            return propDic;
        }
    }
    #endregion

    #region 菜谱
    private readonly Dictionary<int, Recipes> recipesDic = new Dictionary<int, Recipes>();
    /// <summary>
    /// 菜谱 静态数据
    /// </summary>
    public Dictionary<int, Recipes> RecipesDic {
        get {
            return recipesDic;
        }
    }
    /// <summary>
    /// List form of the recipe table, for callers that iterate or index by position rather than by
    /// id.
    /// </summary>
    private readonly List<Recipes> recipesList = new List<Recipes>();
    /// <summary>
    /// 菜谱 静态数据
    /// </summary>
    public List<Recipes> RecipesList {
        get {
            return recipesList;
        }
    }
    #endregion

    #region 关卡
    private readonly Dictionary<int, Level> levelDic = new Dictionary<int, Level>();
    /// <summary>
    /// 关卡 静态数据
    /// </summary>
    public Dictionary<int, Level> LevelDic {
        get {
            return levelDic;
        }
    }
    /// <summary>
    /// Position-based view of the level table, loaded alongside LevelDic.
    /// </summary>
    private readonly List<Level> levelList = new List<Level>();
    /// <summary>
    /// 关卡 静态数据
    /// </summary>
    public List<Level> LevelList {
        get {
            return levelList;
        }
    }
    #endregion

    #region 道具
    private readonly Dictionary<int, BattleItem> battleItemDic = new Dictionary<int, BattleItem>();
    /// <summary>
    /// 道具 静态数据
    /// </summary>
    public Dictionary<int, BattleItem> BattleItemDic {
        get {
            return battleItemDic;
        }
    }
    private readonly List<BattleItem> battleItemList = new List<BattleItem>();
    /// <summary>
    /// 道具 静态数据
    /// </summary>
    public List<BattleItem> BattleItemList {
        get {
            return battleItemList;
        }
    }
    #endregion

    #region 客人
    private readonly Dictionary<int, Customer> customerDic = new Dictionary<int, Customer>();
    /// <summary>
    /// 客人  静态数据
    /// </summary>
    public Dictionary<int, Customer> CustomerDic {
        get {
            return customerDic;
        }
    }

    /// <summary>
    /// List form of the customer table. It is loaded after CustomerLikeDic in the constructor, but
    /// nothing here depends on that order.
    /// </summary>
    private readonly List<Customer> customerList = new List<Customer>();
    /// <summary>
    /// 客人  静态数据
    /// </summary>
    public List<Customer> CustomerList {
        get {
            return customerList;
        }
    }
    private readonly Dictionary<int, CustomerLike> customerLikeDic = new Dictionary<int, CustomerLike>();
    /// <summary>
    /// 按客人ID索引的客人菜品表
    /// </summary>
    public Dictionary<int, CustomerLike> CustomerLikeDic {
        get {
            return customerLikeDic;
        }
    }
    #endregion

    #region 章节
    private readonly Dictionary<int, Chapter> chapterDic = new Dictionary<int, Chapter>();
    /// <summary>
    /// 关卡 章节数据
    /// </summary>
    public Dictionary<int, Chapter> ChapterDic {
        get {
            return chapterDic;
        }
    }

    private readonly List<Chapter> chapterList = new List<Chapter>();
    /// <summary>
    /// 章节数据
    /// </summary>
    public List<Chapter> ChapterList {
        get {
            return chapterList;
        }
    }
    #endregion

    #region 聊天
    private readonly Dictionary<int, Chat> chatDic = new Dictionary<int, Chat>();
    /// <summary>
    /// 聊天数据
    /// </summary>
    public Dictionary<int, Chat> ChatDic {
        get {
            return chatDic;
        }
    }
    #endregion

    #region 装饰
    private readonly Dictionary<int, Decoration> decorationDic = new Dictionary<int, Decoration>();
    /// <summary>
    /// 装饰 静态数据
    /// </summary>
    public Dictionary<int, Decoration> DecorationDic {
        get {
            return decorationDic;
        }
    }
    private readonly List<Decoration> decorationList = new List<Decoration>();
    /// <summary>
    /// 装饰 静态数据
    /// </summary>
    public List<Decoration> DecorationList {
        get {
            return decorationList;
        }
    }
    /// <summary>
    /// Decoration suit table keyed by id. It is loaded before the decoration tables themselves.
    /// </summary>
    private readonly Dictionary<int, DecorationSuit> decorationSuitDic = new Dictionary<int, DecorationSuit>();
    public Dictionary<int, DecorationSuit> DecorationSuitDic {
        get {
            return decorationSuitDic;
        }
    }
    /// <summary>
    /// List form of the suit table, returned as the stored list.
    /// </summary>
    private readonly List<DecorationSuit> decorationSuitList = new List<DecorationSuit>();
    public List<DecorationSuit> DecorationSuitList {
        get {
            return decorationSuitList;
        }
    }
    #endregion

    #region 奖励
    /// <summary>
    /// Any reward type not handled in GetReward's switch has no effect, even when its id is present
    /// here.
    /// </summary>
    private readonly Dictionary<int, Reward> rewardDic = new Dictionary<int, Reward>();
    /// <summary>
    /// 奖励 静态数据
    /// </summary>
    public Dictionary<int, Reward> RewardDic {
        get {
            return rewardDic;
        }
    }
    #endregion

    #region 条件
    private readonly Dictionary<int, LevelPassReq> levelPassReqDic = new Dictionary<int, LevelPassReq>();

    /// <summary>
    /// Pass-requirement table keyed by id, returned as the stored dictionary.
    /// </summary>
    public Dictionary<int, LevelPassReq> LevelPassReqDic {
        get { return levelPassReqDic; }
    }

    private readonly Dictionary<int, LevelCfgReq> levelCfgReqDic = new Dictionary<int, LevelCfgReq>();
    /// <summary>
    /// 关卡 配置数据
    /// </summary>
    public Dictionary<int, LevelCfgReq> LevelCfgReqDic {
        get { return levelCfgReqDic; }
    }
    #endregion

    #region 音效
    private readonly Dictionary<int, Sound> soundDic = new Dictionary<int, Sound>();
    /// <summary>
    /// 音效 静态数据
    /// </summary>
    public Dictionary<int, Sound> SoundDic {
        get {
            return soundDic;
        }
    }
    #endregion

    #region 描述
    private readonly Dictionary<int, Desc> descDic = new Dictionary<int, Desc>();
    /// <summary>
    /// 描述 静态数据
    /// </summary>
    public Dictionary<int, Desc> DescDic {
        get {
            return descDic;
        }
    }
    #endregion

    #region 充值
    private readonly List<Recharge> rechargeList = new List<Recharge>();
    /// <summary>
    /// 充值 静态数据
    /// </summary>
    public List<Recharge> RechargeList {
        get {
            return rechargeList;
        }
    }
    /// <summary>
    /// The id-keyed form of the recharge table. RechargeManager searches the list instead of this
    /// dictionary.
    /// </summary>
    private readonly Dictionary<int, Recharge> rechargeDic = new Dictionary<int, Recharge>();
    /// <summary>
    /// 充值 静态数据
    /// </summary>
    public Dictionary<int, Recharge> RechargeDic {
        get {
            return rechargeDic;
        }
    }
    #endregion
}
