/*
 * Drives the launch screen. On show it hides the start view, clears the status text, prints the
 * app identifier, version and channel, and starts endless parallax scrolling of five background
 * layers plus a logo fade-in. Loading code elsewhere reports progress through SetDesc and calls
 * ShowStartView when ready; that sets _isLoaded, which lets Update begin spawning wandering NPCs.
 * Pressing start hides this screen, switches the game state to the main menu and checks the novice
 * guide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIAppInit : UICtrlBase
{
    public Text txtDesc;
    public Transform tranStartView;
    public Button btnStartGame;
    public Text txtInfo;

    private bool _isLoaded;

    //背景
    public RectTransform tranTree;
    public RectTransform tree1;
    public RectTransform tree2;
    public RectTransform tranRoad;
    public RectTransform road1;
    public RectTransform road2;
    public RectTransform tranMountain;
    public RectTransform mountain1;
    public RectTransform mountain2;
    public RectTransform tranCloud;
    public RectTransform cloud1;
    public RectTransform cloud2;
    public RectTransform tranHouse;
    public RectTransform house1;
    public RectTransform house2;
    public Image imgLogo;

    public List<RectTransform> npcDethList = new List<RectTransform>();
    /// <summary>
    /// Round-robin index into npcDethList, choosing the parent for the next NPC.
    /// </summary>
    private int _tempNpcDethIndex;
    private int maxNormalNpcCount = 3;
    private List<NormalNpcItem> normalNpcItems = new List<NormalNpcItem>();
    /// <summary>
    /// Starts at the 3 s threshold, so the first check after loading runs immediately.
    /// </summary>
    private float checkNormalNpcTime = 3;
    /// <summary>
    /// Prefab name suffix, cycling 2, 3, 2, 3 in CreateNormalNpc.
    /// </summary>
    private int _tempNpcItemIndex = 2;

    public override void InitUI()
    {
        thisUIType = UICtrlType.AppInit;
        base.InitUI();
        UITool.ResetBtnEvent(btnStartGame, StartGame);
    }


    public override void OnShow()
    {
        base.OnShow();
        InitView();

    }

    public override void OnHide()
    {
        base.OnHide();
    }

    private void InitView()
    {
        UITool.SetGameObjectActive(tranStartView, false);
        UITool.SetText(txtDesc, string.Empty);
        UITool.SetText(txtInfo, Application.identifier + "\nv" + Application.version + "(" + App.instance.channelType.ToString() + ")");
        ShowBgEffect();
    }

    private void StartGame()
    {
        UICenter.instance.HideUI(thisUIType);
        SingleInstance<GameStateManager>.GetInstance().ChangeGameState(GameStateType.MainMenu);
        SingleInstance<GuideDataManager>.GetInstance().CheckNoviceGuide();
    }

    public void SetDesc(string content)
    {
        UITool.SetText(txtDesc, content);
    }

    public void ShowStartView()
    {
        this._isLoaded = true;
        UITool.SetGameObjectActive(tranStartView, true);
    }

    void Update()
    {
        if (_isLoaded)
        {
            CheckNormalNpc();
        }
    }

    private void ShowBgEffect()
    {
        // Nearer layers scroll faster: trees, road and houses at 80 units/s, clouds at 60,
        // mountains at 40. Each layer's tile width is taken from its first tile.
        StartCoroutine(CycleMove(tranTree, tree1, tree2, tree1.sizeDelta.x, 80f));
        StartCoroutine(CycleMove(tranRoad, road1, road2, road1.sizeDelta.x, 80f));
        StartCoroutine(CycleMove(tranHouse, house1, house2, house1.sizeDelta.x, 80f));
        StartCoroutine(CycleMove(tranCloud, cloud1, cloud2, cloud1.sizeDelta.x, 60f));
        StartCoroutine(CycleMove(tranMountain, mountain1, mountain2, mountain1.sizeDelta.x, 40f));
        imgLogo.color = new Color(1f, 1f, 1f, 0f);
        // Logo fades from transparent to opaque white over 8 s.
        imgLogo.DOColor(Color.white, 8);
    }

    #region NPC相关
    private int NormalNpcCount
    {
        get
        {
            return normalNpcItems.Count;
        }
    }

    /// <summary>
    /// 检查场景物品
    /// </summary>
    private void CheckNormalNpc()
    {
        // Tops the NPC count back up to maxNormalNpcCount about every 3 s; the frame that runs the
        // check adds no delta time.
        if (checkNormalNpcTime >= 3)
        {
            checkNormalNpcTime = 0;
            if (NormalNpcCount < maxNormalNpcCount)
            {
                CreateNormalNpc(maxNormalNpcCount - NormalNpcCount);
            }
        }
        else
        {
            checkNormalNpcTime += Time.deltaTime;
        }
    }


    private void CreateNormalNpc(int count)
    {
        for (int i = 0; i < count; i++)
        {
            NormalNpcItem _npc = SingleInstance<ResourceManager>.GetInstance().GetInstanceByName<NormalNpcItem>("NormalNpcItem" + _tempNpcItemIndex.ToString(), ResourceType.MainGame);
            // A null result skips this NPC without advancing either round-robin index.
            if (_npc != null)
            {
                _npc.tranThis.SetParent(npcDethList[_tempNpcDethIndex]);
                _npc.tranThis.localScale = Vector3.one;
                // Integer Random.Range excludes its max, so x ranges over -500..499 and lifetime
                // over 15..29.
                _npc.tranThis.anchoredPosition3D = new Vector3(Random.Range(-500, 500), 0f, 0f);
                _npc.currExistTime = Random.Range(15, 30);
                // Staggers start delays within one batch as 2, 3, 4 s.
                _npc.waitTime = i + 2;
                _npc.SetImage(UITool.GetRandomNPCImage());
                UITool.ResetBtnEvent(_npc.btnThis, null);
                // When the NPC leaves, it drops out of the list and is destroyed, freeing a place
                // for the next top-up.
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
    #endregion
    /// <summary>
    /// Endless coroutine that slides the layer's parent left at speed units per second and
    /// leapfrogs its two tiles. On every 62nd frame it counts the whole widths scrolled. When that
    /// count changes, an odd count moves tran1 and an even one moves tran2 to (count+1)*width. For
    /// example, with width 1000 and x = -1200, (int)-1200/1000 = -1, so the count is 1 and tran1
    /// goes to 2000.
    /// </summary>
    private IEnumerator CycleMove(RectTransform tranPa, RectTransform tran1, RectTransform tran2, float width, float speed)
    {
        Vector3 _pos = tranPa.anchoredPosition3D;
        int _lastIndex = 0;
        int _currIndex = 0;
        int _checkFrame = 0;
        while (true)
        {
            // Waits one frame per step.
            yield return 0;
            _pos.x -= Time.deltaTime * speed;
            tranPa.anchoredPosition3D = _pos;
            if (_checkFrame > 60)
            {
                _checkFrame = 0;
                _currIndex = -((int)_pos.x / (int)width);
                if (_currIndex != _lastIndex)
                {
                    _lastIndex = _currIndex;
                    if (_currIndex % 2 == 1)
                    {
                        tran1.anchoredPosition3D = new Vector3(width * (_currIndex) + width, 0, 0);
                    }
                    else
                    {
                        tran2.anchoredPosition3D = new Vector3(width * (_currIndex) + width, 0, 0);
                    }
                }
            }
            else
            {
                _checkFrame++;
            }
        }
    }
}
