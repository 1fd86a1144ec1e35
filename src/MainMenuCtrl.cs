/*
 * Drives the main menu scene. It spawns wandering diners and the guests listed in MainMenu, wires
 * their tap handlers, and shows the equipped decorations. Init creates guests and diners and
 * subscribes to decoration changes; Clear only removes that subscription. One multicast update
 * delegate, run from Update, carries the periodic diner top-up and any other registered ticks.
 * Spawned NPCs are parented to the npcDethList slots in turn through a shared round-robin index,
 * and diners and guests remove themselves from their tracking lists through onLeave.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class MainMenuCtrl : MonoBehaviour
{
    public delegate void MainMenuUpdate();
    /// <summary>
    /// Living diners only; each entry is removed by that NPC's onLeave.
    /// </summary>
    List<NormalNpcItem> normalNpcItems = new List<NormalNpcItem>();
    [SerializeField]
    List<RectTransform> npcDethList = new List<RectTransform>();

    List<string> npcChatContent = new List<string>();
    /// <summary>
    /// Alternates the prefab suffix between 2 and 3.
    /// </summary>
    int _tempNpcItemIndex = 2;
    private float checkNormalNpcTime = 0;
    /// <summary>
    /// Diners and guests share this index, so the two kinds interleave across the slots.
    /// </summary>
    private int _tempNpcDethIndex = 0;

    /// <summary>
    /// Keeps diners plus guests at 4 for up to 3 guests: 0 guests give 3 diners, 1 gives 3, 2 give
    /// 2 and 3 give 1. More than 3 guests still allow 1 diner.
    /// </summary>
    private int MaxNormalNpcCount
    {
        get
        {
            if (SingleInstance<MainMenu>.GetInstance().Customers.Count > 0)
            {
                if (SingleInstance<MainMenu>.GetInstance().Customers.Count <= 3)
                {
                    return 4 - SingleInstance<MainMenu>.GetInstance().Customers.Count;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 3;
            }
        }
    }

    void InitNormalNpc()
    {
        npcChatContent.Clear();
        npcChatContent.Add("肚子饿了");
        npcChatContent.Add("老板好");
        npcChatContent.Add("上菜");
        npcChatContent.Add("菜来了么");
        npcChatContent.Add("今天吃啥");
        npcChatContent.Add("推荐菜");
        npcChatContent.Add("你好");
        npcChatContent.Add("老板辛苦了");
        npcChatContent.Add("什么好吃");
        npcChatContent.Add("等好久啦");
        // Fills up to the cap at once; later shortfalls are filled by CheckNormalNpc.
        CreateNormalNpc(MaxNormalNpcCount - NormalNpcCount);

        checkNormalNpcTime = 0;
        SetOnUpdate(CheckNormalNpc, true);
    }

    int NormalNpcCount
    {
        get
        {
            return normalNpcItems.Count;
        }
    }

    void CheckNormalNpc()
    {
        // Runs the cap check about every 3 seconds of scaled time; the frame that triggers the
        // check does not add its delta.
        if (checkNormalNpcTime >= 3)
        {
            checkNormalNpcTime = 0;
            if (NormalNpcCount < MaxNormalNpcCount)
            {
                CreateNormalNpc(MaxNormalNpcCount - NormalNpcCount);
            }
        }
        else
        {
            checkNormalNpcTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 生成食客
    /// </summary>
    void CreateNormalNpc(int count)
    {
        // A failed load skips that pass without advancing the indices, so fewer NPCs than count
        // may appear.
        for (int i = 0; i < count; i++)
        {
            var _npc = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<NormalNpcItem>("NormalNpcItem" + _tempNpcItemIndex.ToString(), ResourceType.MainGame);
            if (_npc != null)
            {
                _npc.tranThis.SetParent(npcDethList[_tempNpcDethIndex]);
                _npc.tranThis.localScale = Vector3.one;
                _npc.tranThis.anchoredPosition3D = new Vector3(UnityEngine.Random.Range(-500, 500), 0, 0);
                // Each diner stays 15 to 29 whole seconds, since integer Random.Range excludes the
                // top. It waits i+2 seconds before moving, which staggers a batch.
                _npc.currExistTime = UnityEngine.Random.Range(15, 30);
                _npc.waitTime = i + 2;
                _npc.SetImage(UITool.GetRandomNPCImage());
                UITool.ResetBtnEvent(_npc.btnThis, () =>
                {
                    NpcTalk(_npc);
                    SoundManager.GetInstance().PlayBtnSound();
                });
                // Removing the diner from the list here is what lets the cap check spawn a
                // replacement.
                _npc.onLeave = () =>
                    {
                        normalNpcItems.Remove(_npc);
                        Destroy(_npc.gameObject);
                    };
                _npc.Init();
                normalNpcItems.Add(_npc);
                _tempNpcDethIndex++;
                if (_tempNpcDethIndex >= npcDethList.Count)
                {
                    _tempNpcDethIndex = 0;
                }

                _tempNpcItemIndex++;
                if (_tempNpcItemIndex > 3)
                {
                    _tempNpcItemIndex = 2;
                }
            }
        }
    }

    void NpcTalk(NormalNpcItem npc)
    {
        var _index = UnityEngine.Random.Range(0, npcChatContent.Count);
        npc.NpcTalk(npcChatContent[_index]);
    }

    List<GuestNpcItem> guestNpcItems = new List<GuestNpcItem>();
    public List<GuestNpcItem> GuestNpcItems { get { return guestNpcItems; } }

    /// <summary>
    /// While the novice guide is not over, the guests appear half a second later.
    /// </summary>
    void InitGuestNpc()
    {
        currCustomerItem = null;
        if (!SingleInstance<GuideData>.GetInstance().NoviceGuideOver)
        {
            Invoke("CreateGuestNpc", 0.5f);
        }
        else
        {
            CreateGuestNpc();
        }
    }

    void CreateGuestNpc()
    {
        // Creates one guest per MainMenu customer entry, and each stays 180 seconds unless its
        // time is cut short.
        for (int i = 0; i < SingleInstance<MainMenu>.GetInstance().Customers.Count; i++)
        {
            var _npc = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<GuestNpcItem>("GuestNpcItem", ResourceType.MainGame);
            if (_npc != null)
            {
                _npc.tranThis.SetParent(npcDethList[_tempNpcDethIndex]);
                _npc.tranThis.localScale = Vector3.one;
                _npc.tranThis.anchoredPosition3D = new Vector3(UnityEngine.Random.Range(-500, 500), 0, 0);
                _npc.currExistTime = 180;
                _npc.SetImage("customer" + SingleInstance<MainMenu>.GetInstance().Customers[i].id + "s");
                _npc.SetTips(SingleInstance<MainMenu>.GetInstance().Customers[i].isEvent);
                if (SingleInstance<MainMenu>.GetInstance().Customers[i].isEvent)
                {
                    // The id is copied into a local, and the closure captures that copy.
                    int _customerId = SingleInstance<MainMenu>.GetInstance().Customers[i].id;
                    UITool.ResetBtnEvent(_npc.btnThis, () =>
                    {
                        // Remembering the tapped guest lets ClearCustomerEvent later remove its
                        // tip.
                        currCustomerItem = _npc;
                        SoundManager.GetInstance().PlayBtnSound();
                        CustomerEvent(_customerId);
                    });
                }
                else
                {
                    UITool.ResetBtnEvent(_npc.btnThis, () =>
                    {
                        SoundManager.GetInstance().PlayBtnSound();
                        CustomerTalk(_npc);
                    });
                }
                _npc.onLeave = () =>
                {
                    CustomerLeave(_npc);
                };
                _npc.Init();
                guestNpcItems.Add(_npc);

                // Runs once per guest created, and finishes guide step 56 only while that step is
                // active.
                SendGuideEnd(56);

                _tempNpcDethIndex++;
                if (_tempNpcDethIndex >= npcDethList.Count)
                {
                    _tempNpcDethIndex = 0;
                }
            }
        }
    }

    void CustomerEvent(int id)
    {
        int chapter = SingleInstance<CustomerDataManager>.GetInstance().GetCustomerChapter(id);//当前情缘值开到哪个阶段
        // A story event plays only when the relation has reached a chapter beyond the one last
        // shown; the chapter played is currShowChapter + 1.
        if (chapter > SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).currShowChapter)
        {
            int eventId = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[id].chapter[SingleInstance<CustomerData>.GetInstance().GetCustomerState(id).currShowChapter + 1];
            UICenter.instance.ShowUIWithData(UICtrlType.GuestTalk, new UIDataChapter(eventId, id, true, () =>
            {
                ClearCustomerEvent();
            }));
        }
        else
        {
            UICenter.instance.ShowUIWithData(UICtrlType.GuestMenuPanel, new UIDataGuest(id));
        }
    }

    void CustomerTalk(GuestNpcItem customer)
    {
        var _index = UnityEngine.Random.Range(0, npcChatContent.Count);
        customer.NpcTalk(npcChatContent[_index]);
    }

    void CustomerLeave(GuestNpcItem customer)
    {
        Destroy(customer.gameObject);
        guestNpcItems.Remove(customer);
    }

    public void CustomerReInit()
    {
        StartIE(CustomerLeaveAndCreate());
    }

    /// <summary>
    /// Setting each guest's remaining time to zero makes it walk off. The coroutine then waits one
    /// frame at a time until every onLeave has emptied the list, and only then spawns the new set.
    /// </summary>
    IEnumerator CustomerLeaveAndCreate()
    {
        for (int i = 0; i < guestNpcItems.Count; i++)
        {
            guestNpcItems[i].currExistTime = 0;
        }

        while (guestNpcItems.Count > 0 )
        {
            yield return 0;
        }

        CreateGuestNpc();
    }

    GuestNpcItem currCustomerItem;
    /// <summary>
    /// Only the remembered guest loses its tip and gets the plain talk handler. The early return
    /// skips the reset, so currCustomerItem is cleared only when no listed guest matches.
    /// </summary>
    public void ClearCustomerEvent()
    {
        for (int i = 0; i < guestNpcItems.Count; i++)
        {
            if (currCustomerItem == guestNpcItems[i])
            {
                var _npc = guestNpcItems[i];
                _npc.SetTips(false);
                UITool.ResetBtnEvent(_npc.btnThis, () =>
                {
                    SoundManager.GetInstance().PlayBtnSound();
                    CustomerTalk(_npc);
                });
                return;
            }
        }
        currCustomerItem = null;
    }

    MainMenuUpdate onMainMenuUpdate;
    private void InitMysticalNpc()
    {

        SetOnUpdate(CheckMysticalNpc, true);
    }

    private void CheckMysticalNpc()
    {
        if (SingleInstance<MysticalNpcDataManager>.GetInstance().CheckMysticalShowTime(SingleInstance<CoreData>.GetInstance().CurrNetTime))
        {
            CreatMysticalNpc();
        }
    }

    /// <summary>
    /// This NPC is not tracked in any list. It is parented to one of the first two slots, stays 5
    /// seconds, and destroys itself on leave.
    /// </summary>
    private void CreatMysticalNpc()
    {
        var _npc = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<MysticalNpcItem>("MysticalNpcItem", ResourceType.MainGame);
        _npc.tranThis.SetParent(npcDethList[Random.Range(0, 2)]);
        _npc.tranThis.localScale = Vector3.one;
        _npc.tranThis.anchoredPosition3D = new Vector3(UnityEngine.Random.Range(-500, 500), 0, 0);
        _npc.currExistTime = 5;
        _npc.SetImage("customer5s");
        _npc.SetTips(false);
        _npc.onLeave = () =>
        {
            Destroy(_npc.gameObject);
        };
    }


    public void Init()
    {
        InitGuestNpc();
        InitNormalNpc();
        InitDecorate();
    }

    public List<Image> imgDecorate = new List<Image>();
    void InitDecorate()
    {
        UpdateDecorate();
        SingleInstance<DecorateDataManager>.GetInstance().SetOnChangeDecorate(UpdateDecorate, true);
    }
    void ClearDecorate()
    {
        SingleInstance<DecorateDataManager>.GetInstance().SetOnChangeDecorate(UpdateDecorate, false);
    }

    /// <summary>
    /// Slot i shows UsingDecorate[i], so that list needs at least as many entries as imgDecorate.
    /// Id 0 hides the image. Slots 3 and 4 pass true as the last argument of SetImg, and the other
    /// slots pass false.
    /// </summary>
    void UpdateDecorate()
    {
        for (int i = 0; i < imgDecorate.Count; i++)
        {
            var _decorateId = SingleInstance<DecorateData>.GetInstance().UsingDecorate[i];
            if (_decorateId == 0)
            {
                UITool.SetGameObjectActive(imgDecorate[i], false);
            }
            else
            {
                UITool.SetGameObjectActive(imgDecorate[i], true);
                if ((i >= 3) && (i <= 4))
                {
                    UITool.SetImg(imgDecorate[i], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[_decorateId].icon, SpriteType.Decorate), true);
                }
                else
                {
                    UITool.SetImg(imgDecorate[i], SingleInstance<ResourceManager>.GetInstance().GetSprite(SingleInstance<CoreStaticData>.GetInstance().DecorationDic[_decorateId].icon, SpriteType.Decorate), false);
                }
            }
        }
    }

    public void Clear()
    {
        ClearDecorate();
    }

    /// <summary>
    /// Every registered tick runs once per frame while this behaviour is enabled.
    /// </summary>
    void Update()
    {
        if (onMainMenuUpdate != null)
        {
            onMainMenuUpdate.Invoke();
        }
    }

    public void SetOnUpdate(MainMenuUpdate action, bool isAdd)
    {
        if (isAdd)
        {
            onMainMenuUpdate += action;
        }
        else
        {
            onMainMenuUpdate -= action;
        }
    }

    public void StartIE(IEnumerator ie)
    {
        StartCoroutine(ie);
    }
    /// <summary>
    /// Finishes the guide only when a guide is running and its current step equals index.
    /// </summary>
    private void SendGuideEnd(int index)
    {
        if (SingleInstance<GuideDataManager>.GetInstance().IsInGuide
         && SingleInstance<GuideDataManager>.GetInstance().CurrGuideIndex == index)
        {
            (UICenter.instance.GetUI(UICtrlType.Guide) as UIGuide).GuideEnd();
        }
    }
}
