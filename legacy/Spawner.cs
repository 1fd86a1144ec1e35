/*
 * A cooking station collects two ingredient props and combines them with its own TemplateID into a
 * mask. If the mask matches a configured food that the board allows, it waits that food's cooking
 * time and then asks the board to create a cell for it. A wrong combination costs 3 energy and
 * shows a failure sprite for a second. State moves from Empty to Cooking to Cooked, and back to
 * Empty through Empty(). In Crazy mode, foods are instead produced on a timer and sent upward at
 * once. board, cdbar and dropcontainer must be assigned before Start and Update run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    private List<int> props = new List<int>();
    float timer;
    public int TemplateID;
    /// <summary>
    /// Only Empty accepts props. In Free mode, Cooked lasts until outside code calls Empty().
    /// </summary>
    SpawnerState state;
    private Transform pan;
    private SpriteRenderer sr_pan;
    /// <summary>
    /// One slot per prop, filled in order of arrival.
    /// </summary>
    private SpriteRenderer[] sr_props = new SpriteRenderer[2];
    private CountDownBehaviour cdBehaviour;
    public Board board {
        get;
        set;
    }
    public GameObject cdbar {
        get;
        set;
    }    
    public GameObject dropcontainer {
        get;
        set;
    }
    
    public void SetTemplateID(int id)
    {
        TemplateID = id;
        sr_pan.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/pan" + TemplateID);
    }
    public Cell curCell {
        get;
        set;
    }
    private void Awake() {
        // Children are looked up by name: "Sprite" is shown on a failed combination, "icon" shows
        // the pan, and "prop0" and "prop1" show the ingredients.
        pan = transform.Find("Sprite");
        pan.gameObject.SetActive(false);
        sr_pan = transform.Find("icon").GetComponent<SpriteRenderer>();
        for (int i = 0; i<2; i++)
        {
            sr_props[i] = transform.Find("prop" + i).GetComponent<SpriteRenderer>();
            sr_props[i].gameObject.SetActive(false);
        }
        NotificationCenter.DefaultCenter().AddListener(NotificationType.OnSwitchMode, OnSwitchMode);
    }

    // Use this for initialization
    void Start () {
        cdBehaviour = cdbar.GetComponent<CountDownBehaviour>();
        InvokeRepeating("Counter", 0, 1);
    }
    void OnDestroy() {
        NotificationCenter.DefaultCenter().RemoveListener(NotificationType.OnSwitchMode, OnSwitchMode);
    }

    void Counter()
    {
        
    }
    public void SetSelected(bool bSelected)
    {
        Debug.Log("SetSelected");
        if (bSelected)
        {
            // The selected look uses the same sprite path with an "_s" suffix; for example,
            // TemplateID 2 loads "Food/pan2_s".
            sr_pan.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/pan" + TemplateID + "_s");
        }
        else
        {
            sr_pan.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/pan" + TemplateID);
        }
    }
    void Update () {
        if (board.mode == BoardMode.Crazy)
        {
            timer += Time.deltaTime;
            // Fires about once a second per spawner; the negative start value set in OnSwitchMode
            // staggers the spawners.
            if (timer > 1f )
            {
                timer = 0;
                // The int overload of Range excludes the upper bound, so idr is always a valid
                // index into board.Foods.
                int idr = UnityEngine.Random.Range(0, board.Foods.Length);
                int id = board.Foods[idr];
                Cooked(id);
            }            
        }
    }
    public void AddProp(int id)
    {
        Debug.LogFormat("AddProp {0} {1}",this.name,id);
        if (state != SpawnerState.Empty)
            return;        
        int idx = props.Count;
        props.Add(id);
        CfgProp cfg = CfgManager.GetInstance().Props[id];
        sr_props[idx].gameObject.SetActive(true);
        sr_props[idx].sprite = Singleton<ResourceManager>.Instance.LoadSprite(cfg.icon) ;
        if (props.Count >= 2)
        {
            // Sorting ascending means the order in which the props were added does not change the
            // mask.
            if (props[0] > props[1])
            {
                var tmp = props[0];
                props[0] = props[1];
                props[1] = tmp;
            }
            bool bOK = false;
            // Mask layout: TemplateID from bit 8 upward, the smaller prop in bits 0-3 and the
            // larger in bits 4-7. Example: TemplateID 1 with props 3 then 2 sorts to 2,3 and gives
            // 256 + 2 + 48 = 306 (0x132).
            int mask = TemplateID << 8;
            for (int i = 0; i < props.Count; i++)
            {
                mask = mask + (props[i] << (4 * i));
            }
            // Only the first food whose mask matches is tried. If board.Foods does not list that
            // key, the combination fails even when another food shares the mask.
            foreach (int key in  CfgManager.GetInstance().Foods.Keys)
            {
                var cfg1 = CfgManager.GetInstance().Foods[key];
                if (cfg1.propsmask == mask)
                {
                    for (int i = 0; i < board.Foods.Length;i++)
                    {
                        if (board.Foods[i] == key)
                        {
                            bOK = true;
                            StartCoroutine(Cooking(key, cfg1.time));
                            break;
                        }
                    }
                    break;
                }
            }
            if (!bOK)
            {
                board.ReduceEnergy(3);
                StartCoroutine(CookedFail());
            }            
        }
    }
    IEnumerator Cooking(int id,float time)
    {
        state = SpawnerState.Cooking;
        cdbar.SetActive(true);
        cdBehaviour.SetTime(time);
        dropcontainer.SetActive(false);
        // While waiting, the Cooking state makes AddProp return early.
        yield return new WaitForSeconds(time);
        Cooked(id);
        if (Singleton<TutorialManager>.Instance.GetCurrentTutorialID().Equals(14) && id.Equals(106))
        {
            Singleton<TutorialManager>.Instance.TutorialInit(15);
        }
    }  
    void Cooked(int id)
    {
        state = SpawnerState.Cooked;
        props.Clear();
        // The new cell is placed 0.8 units above the spawner and kept in curCell.
        curCell = board.AddCell(id, transform.position+new Vector3(0,0.8f,0), TemplateID);
        cdbar.SetActive(false);
        cdBehaviour.Clear();
        for (int i = 0; i < 2; i++)
        {
            sr_props[i].gameObject.SetActive(false);
        }
        if (board.mode == BoardMode.Free)
        {
        }
        else if (board.mode == BoardMode.Crazy)
        {
            // In Crazy mode the cell is pushed upward at once and the spawner is freed, so the
            // timer in Update can keep producing.
            curCell.Move(Vector2.up * 10, false);
            state = SpawnerState.Empty;
            curCell = null;
        }
    }
    IEnumerator CookedFail()
    {
        Debug.Log("CookedFail");
        props.Clear();
        cdbar.SetActive(false);
        cdBehaviour.Clear();
        for (int i = 0; i < 2; i++)
        {
            sr_props[i].gameObject.SetActive(false);
        }        
        // The failure sprite shows and the drop container hides for one second, then Empty resets
        // the spawner.
        pan.gameObject.SetActive(true);
        dropcontainer.SetActive(false);
        yield return new WaitForSeconds(1);   
        pan.gameObject.SetActive(false);
        dropcontainer.SetActive(true);
        Empty();
    }
    public void Empty()
    {
        Debug.LogFormat("pan {0} empty",TemplateID);
        state = SpawnerState.Empty;
        curCell = null;
        dropcontainer.SetActive(true);
    }
    void OnSwitchMode(Notification notification)
    {
        BoardMode mode = (BoardMode)notification.data;
        if (mode == BoardMode.Free)
        {
            dropcontainer.SetActive(true);
            if (Singleton<TutorialManager>.Instance.GetCurrentTutorialID().Equals(16))
            {
                Singleton<TutorialManager>.Instance.TutorialInit(17);
            }
        }
        else if (mode == BoardMode.Crazy)
        {
            dropcontainer.SetActive(false);
            // A negative start delays the first Crazy spawn by half a second per TemplateID; with
            // TemplateID 3, timer starts at -1.5, so the first food comes after about 2.5 s.
            timer = -TemplateID *1f/ 2;
            if (Singleton<TutorialManager>.Instance.GetCurrentTutorialID().Equals(15))
            {
                Singleton<TutorialManager>.Instance.TutorialInit(16);
            }
        }
    }
}
