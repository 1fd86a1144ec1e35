/*
 * Persisted customer progress: unlocked customer ids, per-customer state, food records, and ids of
 * claimed chapter rewards. Three small record types hold the list entries. Each record type has a
 * full constructor and an empty one; the empty one lets a reflection-based mapper such as
 * JsonMapper create entries before filling their fields.
 */
using System.Collections.Generic;

public class CustomerDataInfo : LocalDataBase
{
    public List<int> unlockCostomer = new List<int>();
    public List<CustomerState> customerState = new List<CustomerState>();

    public List<CustomerNewFood> newFood = new List<CustomerNewFood>();
    public List<CustomerLastFood> lastFood = new List<CustomerLastFood>();
    public List<int> getChapterReward = new List<int>();
}

public class CustomerNewFood
{
    public int id;
    public int level;

    public CustomerNewFood(int id, int level)
    {
        this.id = id;
        this.level = level;
    }

    public CustomerNewFood()
    {
    }
}

public class CustomerLastFood
{
    public int id;//顾客id
    public int food;//最喜爱的食物
    public int level;//食物等级
    public int count;//食物数量

    public CustomerLastFood(int id, int food, int level, int count)
    {
        this.id = id;
        this.food = food;
        this.level = level;
        this.count = count;
    }

    public CustomerLastFood()
    {

    }
}

public class CustomerState
{
    public int id;
    public int relation;
    public int currShowChapter;
    /// <summary>
    /// When chapter is omitted it defaults to -1, so currShowChapter holds -1 for such states.
    /// </summary>
    public CustomerState(int id, int relation, int chapter = -1)
    {
        this.id = id;
        this.relation = relation;
        this.currShowChapter = chapter;
    }
    public CustomerState()
    {
    }
}
