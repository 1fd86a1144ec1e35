/*
 * Loads four JSON tables (score, food, prop, gate) from resources into dictionaries keyed by id,
 * on the first GetInstance call. Each table is deserialized with MiniJSON and copied into entries,
 * and then its asset is unloaded. Clear resets the static instance and flag, so the next
 * GetInstance builds a new instance and loads all four tables again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CfgManager
{
    private static CfgManager _instance = null;

    private static bool bInit = false;

    private Dictionary<int, int> m_Scores = new Dictionary<int, int>();

    private Dictionary<int, CfgFood> m_Foods = new Dictionary<int, CfgFood>();

    private Dictionary<int, CfgProp> m_Props = new Dictionary<int, CfgProp>();

    private Dictionary<int, CfgGate> m_Gates = new Dictionary<int, CfgGate>();

    /// <summary>
    /// Init runs whenever the static bInit is false, so a new instance made after Clear is filled
    /// before it is returned.
    /// </summary>
    public static CfgManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new CfgManager();
        }
        if (!bInit)
        {
            _instance.Init();
        }
        return _instance;
    }

    /// <summary>
    /// Only the static fields are reset, so callers that still hold the old instance keep its
    /// dictionaries.
    /// </summary>
    public void Clear()
    {
        _instance = null;
        bInit = false;
    }

    public Dictionary<int, int> Scores
    {
        get
        {
            return m_Scores;
        }
    }

    public Dictionary<int, CfgFood> Foods
    {
        get
        {
            return m_Foods;
        }
    }

    public Dictionary<int, CfgProp> Props
    {
        get
        {
            return m_Props;
        }
    }

    public Dictionary<int, CfgGate> Gates
    {
        get
        {
            return m_Gates;
        }
    }

    public void Init()
    {
        Debug.Log("CfgManager:Init");
        if (bInit)
        {
            return;
        }
        // bInit is set before any table is read, so if loading throws midway the flag stays true
        // and later GetInstance calls return the partly filled tables without retrying.
        bInit = true;

        // scores
        TextAsset assetsc = ResourceManager.Instance.LoadAsset("Cfg/score") as TextAsset;
        List<object> datasc = MiniJSON.Json.Deserialize(assetsc.text) as List<object>;
        for (int i = 0; i < datasc.Count; ++i)
        {
            Dictionary<string, object> kvsc = datasc[i] as Dictionary<string, object>;
            // Values are parsed through ToString because MiniJSON yields boxed numbers; an id that
            // appears twice makes Dictionary.Add throw ArgumentException.
            int id = int.Parse(kvsc["id"].ToString());
            int score = int.Parse(kvsc["score"].ToString());
            string name = kvsc["name"].ToString();
            float rate = Convert.ToSingle(kvsc["rate"]);
            m_Scores.Add(id, score);
        }
        // After the rows are copied, the parsed list is cleared and the asset is released through
        // both ResourceManager and Resources.
        datasc.Clear();
        ResourceManager.Instance.UnloadAsset("Cfg/score");
        Resources.UnloadAsset(assetsc);

        // foods
        TextAsset assetfd = ResourceManager.Instance.LoadAsset("Cfg/food") as TextAsset;
        List<object> datafd = MiniJSON.Json.Deserialize(assetfd.text) as List<object>;
        for (int i = 0; i < datafd.Count; ++i)
        {
            Dictionary<string, object> kvfd = datafd[i] as Dictionary<string, object>;
            CfgFood ifood = new CfgFood();
            ifood.id = int.Parse(kvfd["id"].ToString());
            ifood.name = kvfd["name"].ToString();
            ifood.desc = kvfd["desc"].ToString();
            ifood.icon = kvfd["icon"].ToString();
            ifood.time = Convert.ToSingle(kvfd["time"]);
            // The score goes through float before being truncated, so a JSON value of 12.7 is
            // stored as 12.
            ifood.score = (int)Convert.ToSingle(kvfd["score"]);
            ifood.pan = int.Parse(kvfd["pan"].ToString());
            // props must be a JSON array, otherwise the as-cast yields null and props.Count
            // throws.
            List<object> props = kvfd["props"] as List<object>;
            ifood.props = new int[props.Count];
            // The pan sits above bit 8 and each prop is added 4*j bits higher; for pan 2 and props
            // [3, 1] the mask is 512 + 3 + 16 = 531.
            int mask = ifood.pan << 8;
            for (int j = 0; j < props.Count; ++j)
            {
                ifood.props[j] = int.Parse(props[j].ToString());
                mask += ifood.props[j] << (4 * j);
            }
            ifood.propsmask = mask;
            m_Foods.Add(ifood.id, ifood);
        }
        datafd.Clear();
        ResourceManager.Instance.UnloadAsset("Cfg/food");
        Resources.UnloadAsset(assetfd);

        // prop
        TextAsset assetpp = ResourceManager.Instance.LoadAsset("Cfg/prop") as TextAsset;
        List<object> datapp = MiniJSON.Json.Deserialize(assetpp.text) as List<object>;
        for (int i = 0; i < datapp.Count; ++i)
        {
            Dictionary<string, object> kvpp = datapp[i] as Dictionary<string, object>;
            CfgProp prop = new CfgProp();
            prop.id = int.Parse(kvpp["id"].ToString());
            prop.name = kvpp["name"].ToString();
            prop.icon = kvpp["icon"].ToString();
            m_Props.Add(prop.id, prop);
        }
        datapp.Clear();
        ResourceManager.Instance.UnloadAsset("Cfg/prop");
        Resources.UnloadAsset(assetpp);

        // gates
        TextAsset assetg = ResourceManager.Instance.LoadAsset("Cfg/gate") as TextAsset;
        List<object> datag = MiniJSON.Json.Deserialize(assetg.text) as List<object>;
        for (int i = 0; i < datag.Count; ++i)
        {
            Dictionary<string, object> kvg = datag[i] as Dictionary<string, object>;
            CfgGate gate = new CfgGate();
            gate.id = int.Parse(kvg["id"].ToString());
            // Gate time is parsed as an int, so a fractional value such as "30.5" throws
            // FormatException, unlike the float time used for foods.
            gate.time = int.Parse(kvg["time"].ToString());
            m_Gates.Add(gate.id, gate);
        }
        datag.Clear();
        ResourceManager.Instance.UnloadAsset("Cfg/gate");
        Resources.UnloadAsset(assetg);
    }
}
