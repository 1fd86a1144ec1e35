/// <summary>
/// Holds the current battle's gate number and its three food and three pan values, which BattleInit
/// sets, and forwards balance and HP events to the "battle" handler through Utils.CallMethod.
/// </summary>
public class BattleManager : Singleton<BattleManager>
{
    private int gate;
    private int[] foods = new int[3];
    private int[] pans = new int[3];

    public int Gate { get { return gate; } }
    public int[] Foods { get { return foods; } }
    public int[] Pans { get { return pans; } }

    public object[] CallMethod(string func, params object[] args)
    {
        return Utils.CallMethod("battle", func, args);
    }

    public void CustomerGetFood(int customer, int food, BoardMode mode)
    {

    }

    public void BattleBalance(int score, int[] nums)
    {
        // nums must hold at least seven elements, because indexes 0 to 6 are read one by one, or
        // IndexOutOfRangeException is thrown.
        CallMethod("balance", score, nums[0], nums[1], nums[2], nums[3], nums[4], nums[5], nums[6]);
    }

    public void HPChange(int value, int max)
    {
        CallMethod("hp_change", value, max);
    }

    public void BattleInit(int gate, int f1, int f2, int f3, int p1, int p2, int p3)
    {
        this.gate = gate;
        foods[0] = f1;
        foods[1] = f2;
        foods[2] = f3;
        pans[0] = p1;
        pans[1] = p2;
        pans[2] = p3;
    }
}
