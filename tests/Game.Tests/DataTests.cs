/*
 * Checks the shipped static tables and the save files, each test working in a temporary data
 * folder. GameRun.Fresh gives a new empty folder with no live singletons. The first test reads
 * CoreStaticData and asserts that every id one table points at exists in the target table's
 * dictionary. The save tests load every singleton through LoadAll and reduce chosen fields to one
 * Snapshot string. They then call GameRun.Restart, which drops the singletons but keeps the
 * folder, and load again, so matching values must have gone to disk and come back.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using Xunit;

public class DataTests
{
    [Fact]
    public void StaticTablesLoadFromTheShippedFilesAndTheirReferencesHold()
    {
        // Fresh clears every singleton, so CoreStaticData is built here from the table files and
        // not reused from an earlier test.
        GameRun.Fresh();
        CoreStaticData d = SingleInstance<CoreStaticData>.GetInstance();

        // Ids must run 1..Count in list order with no gap; with four levels the sequence must be
        // exactly 1, 2, 3, 4.
        Assert.Equal(Enumerable.Range(1, d.LevelList.Count), d.LevelList.Select(l => l.id));
        Assert.True(d.LevelList.Count >= 4);
        foreach (Level level in d.LevelList)
        {
            Assert.All(level.reward, id => Assert.True(d.RewardDic.ContainsKey(id), "level reward " + id));
            // Zero entries in passCond and cfgCond are filtered out, so only the non-zero ids have
            // to resolve.
            Assert.All(level.passCond.Where(id => id != 0), id => Assert.True(d.LevelPassReqDic.ContainsKey(id)));
            Assert.All(level.cfgCond.Where(id => id != 0), id => Assert.True(d.LevelCfgReqDic.ContainsKey(id)));
        }
        Assert.True(d.PanDic.ContainsKey(1) && d.RecipesDic.ContainsKey(1));
        foreach (Recipes r in d.RecipesList)
        {
            Assert.True(d.PanDic.ContainsKey(r.pan));
            // Each recipe needs exactly two prop1 ids and three prices, while prop2 may be 0
            // instead of a prop id.
            Assert.Equal(2, r.prop1.Length);
            Assert.All(r.prop1, p => Assert.True(d.PropDic.ContainsKey(p)));
            Assert.True(r.prop2 == 0 || d.PropDic.ContainsKey(r.prop2));
            // CustomerLikeDic is looked up by recipe id, so every recipe must have an entry there.
            Assert.True(d.CustomerLikeDic.ContainsKey(r.id));
            Assert.Equal(3, r.price.Length);
        }
        // Battle items must be exactly ids 1, 2, 3 in that order, no more and no fewer.
        Assert.Equal(new[] { 1, 2, 3 }, d.BattleItemList.Select(b => b.id));
        Assert.Equal(Enumerable.Range(1, d.CustomerList.Count), d.CustomerList.Select(c => c.id));
        Assert.InRange(d.CustomerList.Count, 1, 9);
        foreach (Customer c in d.CustomerList)
        {
            Assert.All(c.chapter, id => Assert.True(d.ChapterDic.ContainsKey(id)));
            // chapter and chapterNeed are read as parallel arrays and must be the same length.
            Assert.Equal(c.chapter.Length, c.chapterNeed.Length);
            Assert.All(c.chapterReward.Where(id => id != 0), id => Assert.True(d.RewardDic.ContainsKey(id)));
            // The single SameFood id is appended to the two chat lists, so it must resolve to a
            // chat as well.
            Assert.All(c.chatOnShow.Concat(c.ChatOnEat).Append(c.SameFood), id => Assert.True(d.ChatDic.ContainsKey(id)));
        }
        foreach (Chapter ch in d.ChapterList)
            for (int id = ch.content[0]; id <= ch.content[1]; id++) Assert.True(d.ChatDic.ContainsKey(id), "chat " + id);
        foreach (Chat chat in d.ChatDic.Values)
            Assert.True(chat.owner <= 0 || chat.owner == 10 || d.CustomerDic.ContainsKey(chat.owner));
        // Decorations 1 to 4 must sit on parts 1, 2, 4 and 5 in that order, so part 3 is not among
        // them.
        Assert.Equal(new[] { 1, 2, 4, 5 }, new[] { 1, 2, 3, 4 }.Select(id => d.DecorationDic[id].part));
        foreach (DecorationSuit suit in d.DecorationSuitList)
        {
            Assert.All(suit.part, id => Assert.True(d.DecorationDic.ContainsKey(id)));
            Assert.All(suit.reward, id => Assert.True(d.RewardDic.ContainsKey(id)));
        }
        // Reward ids the test requires by value; each must exist in RewardDic.
        int[] namedRewards = { 1, 5, 51, 53, 59, 88, 510, 520, 530, 930, 931, 932, 933, 934, 935, 936, 937, 938, 939 };
        Assert.All(namedRewards, id => Assert.True(d.RewardDic.ContainsKey(id), "reward " + id));
        Assert.All(new[] { 4, 5, 6, 8, 9, 10, 14, 15, 16 }, id => Assert.True(d.SoundDic.ContainsKey(id)));
        // Recharge goods types 1 and 2 need at least two entries each, and type 3 at least one.
        Assert.True(d.RechargeList.Count(r => r.goodsType == 1) >= 2);
        Assert.True(d.RechargeList.Count(r => r.goodsType == 2) >= 2);
        Assert.Contains(d.RechargeList, r => r.goodsType == 3);
    }

    /// <summary>
    /// Builds the static tables first, then calls LoadData on each save singleton in a fixed order.
    /// On a new folder this produces the default save files that the round-trip test checks.
    /// </summary>
    static void LoadAll()
    {
        // GetInstance alone loads CoreStaticData, as the first test shows by reading its lists
        // right after the same call.
        SingleInstance<CoreStaticData>.GetInstance();
        SingleInstance<PlayerData>.GetInstance().LoadData();
        SingleInstance<PowerRecoveryData>.GetInstance().LoadData();
        SingleInstance<PlayerBagData>.GetInstance().LoadData();
        SingleInstance<LevelData>.GetInstance().LoadData();
        SingleInstance<CustomerData>.GetInstance().LoadData();
        SingleInstance<SignInData>.GetInstance().LoadData();
        SingleInstance<GuideData>.GetInstance().LoadData();
        SingleInstance<AdData>.GetInstance().LoadData();
        SingleInstance<SetInfoData>.GetInstance().LoadData();
        SingleInstance<MysticalNpcData>.GetInstance().LoadData();
        SingleInstance<InspectData>.GetInstance().LoadData();
        SingleInstance<ModLockData>.GetInstance().LoadData();
        SingleInstance<BuyGoodInfoData>.GetInstance().LoadData();
        SingleInstance<DecorateData>.GetInstance().LoadData();
        SingleInstance<ShopPropBuyInfoData>.GetInstance().LoadData();
        SingleInstance<LocalDataCheck>.GetInstance().LoadData();
    }

    /// <summary>
    /// Joins the chosen fields with "|", lists with "," and dates in sortable "s" form, so two runs
    /// compare as one string. A save field not listed here is not checked by the round trip.
    /// </summary>
    static string Snapshot()
    {
        return string.Join("|",
            SingleInstance<PlayerData>.GetInstance().Coin, SingleInstance<PlayerData>.GetInstance().Power,
            SingleInstance<PlayerData>.GetInstance().CreateTime.ToString("s"),
            string.Join(",", SingleInstance<PlayerBagData>.GetInstance().OwnPan),
            string.Join(",", SingleInstance<PlayerBagData>.GetInstance().OwnRecipes),
            SingleInstance<LevelData>.GetInstance().CurrLevelIndex,
            string.Join(",", SingleInstance<LevelData>.GetInstance().HistoryScore),
            string.Join(",", SingleInstance<DecorateData>.GetInstance().UsingDecorate),
            SingleInstance<SetInfoData>.GetInstance().BGMIsPlay, SingleInstance<GuideData>.GetInstance().NoviceGuideIndex,
            SingleInstance<AdData>.GetInstance().MarkFastAdDay.ToString("s"));
    }

    [Fact]
    public void AFirstRunWritesTheDefaultSavesAndASecondRunReadsThemBack()
    {
        GameRun.Fresh();
        LoadAll();
        // Walks every JsonDataType strictly between Min and Max, so each real save type must
        // already have a non-empty file.
        for (JsonDataType type = JsonDataType.Min + 1; type < JsonDataType.Max; type++)
            Assert.True(new FileInfo(GameRun.SaveFile(type)).Length > 0, type + " saved");
        Assert.Equal(999999999, SingleInstance<PlayerData>.GetInstance().Coin);
        Assert.Equal(0, SingleInstance<PlayerData>.GetInstance().Cash);
        Assert.Equal(new[] { 1 }, SingleInstance<PlayerBagData>.GetInstance().OwnPan);
        Assert.Equal(-1, SingleInstance<LevelData>.GetInstance().CurrLevelIndex);
        Assert.Equal(SingleInstance<CoreStaticData>.GetInstance().LevelList.Count, SingleInstance<LevelData>.GetInstance().HistoryScore.Count);
        Assert.Equal(new[] { 1, 2, 0, 3, 3, 4 }, SingleInstance<DecorateData>.GetInstance().UsingDecorate);
        JsonData player = JsonMapper.ToObject(File.ReadAllText(GameRun.SaveFile(JsonDataType.Player)));
        // Power is read from the JSON text on disk, not from the object, so the written file
        // itself must hold MAX_POWER.
        Assert.Equal(ConstData.MAX_POWER, (int)player["power"]);
        string first = Snapshot();

        // Spending 9 coins turns 999999999 into 999999990. The expected snapshot is patched the
        // same way, so a match after the restart shows the change was written without any further
        // save call.
        SingleInstance<PlayerData>.GetInstance().ChangeCoin(-9);
        first = first.Replace("999999999", "999999990");
        GameRun.Restart();
        LoadAll();
        Assert.Equal(first, Snapshot());
    }

    [Fact]
    public void ASaveCutShortStopsTheLoadWhileAnEmptyOneGivesTheDefaults()
    {
        GameRun.Fresh();
        LoadAll();
        string file = GameRun.SaveFile(JsonDataType.Player);
        string json = File.ReadAllText(file);
        // Cutting the text at half its length leaves JSON that cannot parse, and the load must
        // throw some JsonException instead of falling back to defaults.
        File.WriteAllText(file, json.Substring(0, json.Length / 2));
        GameRun.Restart();
        Assert.ThrowsAny<JsonException>(() => LoadAll());

        // An empty file loads without error and PlayerData takes its default coin, unlike the
        // truncated one.
        File.WriteAllText(file, "");
        GameRun.Restart();
        LoadAll();
        Assert.Equal(999999999, SingleInstance<PlayerData>.GetInstance().Coin);
    }
}
