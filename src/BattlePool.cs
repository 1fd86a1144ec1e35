/*
 * Reuses battle objects by key. GetObj takes the oldest returned object, or instantiates the
 * prefab of that name under the pool, and activates it; ReturnObj hides and reparents an object
 * and stores it once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps returned objects per key, the prefab name, which is also the name of each instance.
/// </summary>
public class BattlePool : MonoBehaviour
{
    Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    public GameObject GetObj(string key)
    {
        GameObject obj;
        // A key enters the dictionary only on its first ReturnObj, so the lookup is guarded.
        if (pool.ContainsKey(key) && pool[key].Count > 0)
        {
            obj = pool[key][0];
            pool[key].RemoveAt(0);
        }
        else
        {
            obj = ResourceManager.GetInstance().GetInstanceByName<Transform>(key, ResourceType.MainGame).gameObject;
            obj.transform.SetParent(transform, false);
        }
        obj.SetActive(true);
        return obj;
    }

    public void ReturnObj(string key, GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(transform, false);
        if (!pool.ContainsKey(key))
        {
            pool.Add(key, new List<GameObject>());
        }
        // An object returned twice is stored once, so it is never handed to two callers.
        if (!pool[key].Contains(obj))
        {
            pool[key].Add(obj);
        }
    }
}
