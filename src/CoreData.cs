using System;

/// <summary>
/// Network time is kept as the last fetched value plus the seconds counted since that fetch.
/// </summary>
public class CoreData : SingleInstance<CoreData> {
    /// <summary>
    /// 无效时间标记
    /// </summary>
    public DateTime invalidTime = new DateTime(2000, 1, 1);

    /// <summary>
    /// 最近一次网络获取到的时间
    /// </summary>
    private DateTime lastNetTime = new DateTime(2000, 1, 1);

    /// <summary>
    /// 自最近一次联网获取时间 ， 已经流失的秒数
    /// </summary>
    private float netTimeDelSec = 0;

    /// <summary>
    /// 最近一次网络获取到的时间
    /// </summary>
    public DateTime LastNetTime {
        get {
            return lastNetTime;
        }
    }

    /// <summary>
    /// 当前的网络时间
    /// </summary>
    public DateTime CurrNetTime {
        // Example: a last fetch of 10:00:00 with 90.5 s counted gives 10:01:30.5. Before any
        // fetch, this counts from the 2000-01-01 default.
        get {
            return TimeTool.GetTimeByDelSec(lastNetTime, netTimeDelSec);
        }
    }

    /// <summary>
    /// 因查看 最近一次记录到的网络时间是不是初始值
    /// 如果是，则时间仍然非法
    /// </summary>
    public bool IsNetTimeVaild {
        // This becomes true only after SetNetTime stores a value other than the 2000-01-01
        // sentinel. A fetched time equal to the sentinel would still read as invalid.
        get {
            return lastNetTime != invalidTime;
        }
    }

    /// <summary>
    /// 保存自动登录游戏时获取到的时间
    /// 而上一次保存的数据 应作为时间偏移量计算时使用  SetNetTimeDelSec(0);
    /// </summary>
    /// <param name="time"></param>
    public void SetNetTime(DateTime time) {
        // Leaves netTimeDelSec unchanged. Reset it together with this call, or the old elapsed
        // seconds are added onto the new time.
        lastNetTime = time;
    }

    /// <summary>
    /// 偏移秒数
    /// </summary>
    public float NetTimeDelSec {
        get {
            return netTimeDelSec;
        }
    }

    /// <summary>
    /// 修改 流失时间(秒数)
    /// </summary>
    public void ChangeNetTimeDelSec(float value) {
        netTimeDelSec += value;
    }

    public void ResetNetTimeDelSec() {
        netTimeDelSec = 0;
    }
}
