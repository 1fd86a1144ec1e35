/*
 * Runs a numbered tutorial of up to 41 steps on an overlay window and stores progress in
 * PlayerPrefs. Each step's type, dialog lines and wait flag come from a JSON array loaded from
 * Resources. TutorialInit, or Freshen for later steps, attaches the overlay click handler. It then
 * either lifts a main-scene element above the mask, or pauses, points at and locks input for
 * battle steps, and finally shows a dialog, an indicator or a reward panel. Clicks go to
 * OnBtnClick, which pages through up to four dialog lines via ShowDialog before acting. Acting
 * means restoring the lifted element through Regain, then advancing and redrawing, or running
 * timed coroutines that hide panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System.Linq;

public class TutorialManager : Singleton<TutorialManager>
{
    /// <summary>
    /// Dialog slots 1 to 4, each a one-entry map from the bubble object to its Text; callers read
    /// it with First(), so Key is the bubble and Value the label.
    /// </summary>
    Dictionary<int, Dictionary<GameObject, Text>> dialogs = new Dictionary<int, Dictionary<GameObject, Text>>();
    /// <summary>
    /// Parsed JSON array of step entries, loaded once by GetTutorialConfig; element n-1 describes
    /// step n.
    /// </summary>
    JsonData _tutorialData;

    UnityEngine.UI.Button mask;
    GameObject character, reward, indicator;
    Text rewardText, indicatorText;
    Transform TutorialObj;


    /// <summary>
    /// Entry for the current step, reached through idx, which reads the backing field, so
    /// CurrentTutorialId must have been set or read first; step 5 reads element 4.
    /// </summary>
    JsonData tutorialData
    {
        get
        {
            return _tutorialData[idx];
        }
    }
    /// <summary>
    /// Step kind as Show handles it: 0 character dialog, 1 highlighted element with indicator text,
    /// 2 reward panel; MainSceneHighLight only lifts elements for type 1.
    /// </summary>
    int type
    {
        get
        {
            return (int)tutorialData["type"];
        }
    }
    Vector2 pos
    {
        get
        {
            int x = (int)tutorialData["highLightPos"][0];
            int y = (int)tutorialData["highLightPos"][1];
            return new Vector2(x, y);
        }
    }
    Vector2 size
    {
        get
        {
            int x = (int)tutorialData["highLightSize"][0];
            int y = (int)tutorialData["highLightSize"][1];
            return new Vector2(x, y);
        }
    }
    /// <summary>
    /// True only when the entry's wait value is exactly 1; OnBtnClick then runs per-step timed
    /// actions instead of advancing at once.
    /// </summary>
    bool isWait
    {
        get
        {
            return (int)tutorialData["wait"] == 1;
        }
    }
    string dialog1
    {
        get
        {
            return (string)tutorialData["dialog1"];
        }
    }
    string dialog2
    {
        get
        {
            return (string)tutorialData["dialog2"];
        }
    }
    string dialog3
    {
        get
        {
            return (string)tutorialData["dialog3"];
        }
    }
    string dialog4
    {
        get
        {
            return (string)tutorialData["dialog4"];
        }
    }

    //教程进度
    int _currentTutorialID;


    /// <summary>
    /// Reads through the property, so the stored progress is loaded on the first call.
    /// </summary>
    public int GetCurrentTutorialID()
    {
        return CurrentTutorialId;
    }
    /// <summary>
    /// Progress is cached in the field and mirrored in PlayerPrefs under tutorial_progress; zero
    /// counts as not loaded, so the getter rereads PlayerPrefs on every call while progress is 0,
    /// which is also GetInt's result when the key is absent.
    /// </summary>
    int CurrentTutorialId
    {
        get
        {
            if (_currentTutorialID == 0)
            {
                _currentTutorialID = PlayerPrefs.GetInt("tutorial_progress");
            }
            return _currentTutorialID;
        }
        set
        {
            // Capped at 41, the last step: setting 45 stores 41, and every write is saved at once.
            _currentTutorialID = Mathf.Min(value, 41);
            PlayerPrefs.SetInt("tutorial_progress", _currentTutorialID);
        }
    }
    int idx
    {
        get
        {
            return _currentTutorialID - 1;
        }
    }
    /// <summary>
    /// The overlay window is opened only while no overlay transform is cached. The config must load
    /// before the highlight methods and Show read the entry, and components must be found before
    /// the listener goes onto the mask.
    /// </summary>
    public void TutorialInit(int tutorialID)
    {
        if (TutorialObj == null)
        {
            Singleton<GUIManager>.Instance.ShowWindow("PanelTutorial3");
        }
        isInteractable = true;
        CurrentTutorialId = tutorialID;
        GetTutorialConfig();
        GetTutorialComponent();
        AddListener();
        MainSceneHighLight();
        BattleSceneHighLight();
        Show();
    }

    /// <summary>
    /// Redraws the current step without reloading the config or finding components again; callers
    /// run Regain and advance CurrentTutorialId first.
    /// </summary>
    void Freshen()
    {
        isInteractable = true;
        AddListener();
        MainSceneHighLight();
        BattleSceneHighLight();
        Show();
    }

    void GetTutorialComponent()
    {
        // Lookups run once and are cached; the overlay is moved to last sibling so it draws above
        // the other UI under the same parent.
        if (!TutorialObj)
        {
            TutorialObj = GameObject.Find("PanelTutorial3").transform;
            TutorialObj.SetAsLastSibling();
            mask = TutorialObj.GetComponent<UnityEngine.UI.Button>();
            character = TutorialObj.Find("GameObject/p1").gameObject;
            reward = TutorialObj.Find("GameObject/reward").gameObject;
            indicator = TutorialObj.Find("GameObject/indicator").gameObject;
            rewardText = TutorialObj.Find("GameObject/reward/Text").GetComponent<Text>();
            rewardImage = TutorialObj.Find("GameObject/reward/Image").GetComponent<Image>();
            indicatorText = TutorialObj.Find("GameObject/indicator/Text").GetComponent<Text>();
            indicatorArrow = TutorialObj.Find("GameObject/indicator/arrow");
            indicatorHand = TutorialObj.Find("GameObject/indicator/hand");
        }

        // Slots are rebuilt on every call, leaving slot 1 visible and hiding 2 to 4 so a new step
        // starts with one bubble.
        dialogs.Clear();
        for (int i = 1; i < 5; i++)
        {
            GameObject go = TutorialObj.Find("GameObject/p1/dialog" + i).gameObject;
            Text text = TutorialObj.Find("GameObject/p1/dialog" + i + "/Text").GetComponent<Text>();
            if (i > 1)
            {
                go.SetActive(false);
            }
            if (text && go)
            {
                dialogs.Add(i, new Dictionary<GameObject, Text>() { { go, text } });
            }
        }
    }



    void AddListener()
    {
        // Clearing first keeps repeated Freshen calls from stacking several OnBtnClick handlers on
        // the mask.
        mask.onClick.RemoveAllListeners();
        mask.onClick.AddListener(OnBtnClick);

    }
    void GetTutorialConfig()
    {
        if (_tutorialData == null)
        {
            // Loaded only while nothing is parsed yet; an empty text leaves _tutorialData null.
            var config = Resources.Load<TextAsset>("Cfg/tutorial");
            if (!string.IsNullOrEmpty(config.text))
            {
                _tutorialData = JsonMapper.ToObject(config.text);
            }
        }
    }



    void MainSceneHighLight()//主界面高亮
    {
        // && binds tighter than ||, so this covers steps 1 to 12 and 22 to 41 except 37; steps 13
        // to 19 and 37 belong to BattleSceneHighLight, and 20 and 21 to neither.
        if (CurrentTutorialId <= 12 || CurrentTutorialId >= 22 && CurrentTutorialId != 37)
        {
            if (type == 1)
            {
                // With the mask listener removed, overlay clicks no longer call OnBtnClick, so the
                // step advances through the lifted element's own button where one is hooked below.
                mask.onClick.RemoveAllListeners();
                // Local Transform that shadows the target2 field; it only supplies the hand
                // position for steps 9 and 32.
                Transform target2 = null;
                // Cases that assign no path (7, 10, 11, 35 and unlisted steps) reuse the nodePath
                // left by an earlier step, since it is a field.
                switch (CurrentTutorialId)
                {
                    case 5:
                    case 28:
                        nodePath = "Canvas/PanelMain/Button Gate";
                        break;
                    case 6:
                    case 30:
                        nodePath = "Canvas/PanelGate/GameObject/Button Enter";
                        break;
                    case 7:
                        {
                        }
                        break;
                    case 8:
                        {
                            nodePath = "Canvas/PanelChoose/GameObject/foodc/1";
                        }
                        break;
                    case 9:
                    case 32:
                        {
                            // Setting the flag makes Regain put back the element lifted in the
                            // previous step before a new one is lifted, when one was lifted.
                            hasTarget = target != null;
                            Regain();
                            nodePath = "Canvas/PanelChoose/GameObject/Image List";

                            // Step 9 points at list item 106, step 32 at item 1.
                            string path = "Canvas/PanelChoose/GameObject/Image List/Scroll View/Viewport/Content/" + (_currentTutorialID == 9 ? "106" : "1");
                            target2 = GameObject.Find(path).transform;
                        }
                        break;

                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                    case 36:
                        nodePath = "Canvas/PanelChoose/GameObject/Button Enter";
                        break;
                    case 22:
                        nodePath = "Canvas/PanelMain/Button Limit";
                        break;
                    case 23:
                        nodePath = "Canvas/PanelSecretShop/GameObject/PanelChip/Item1";
                        break;
                    case 25:
                        nodePath = "Canvas/PanelMain/Button Treasure";
                        break;
                    case 26:
                        nodePath = "Canvas/PanelDraw/GameObject/Panel1/Item1";
                        break;
                    case 29:
                        nodePath = "Canvas/PanelGate/GameObject/Scroll View/Viewport/Content/1";
                        break;
                    case 31:
                        nodePath = "Canvas/PanelChoose/GameObject/pan/1";
                        break;
                    case 33:
                        nodePath = "Canvas/PanelChoose/GameObject/foodc/1";
                        break;
                    case 34:
                        nodePath = "Canvas/PanelChoose/GameObject/foodc/2";
                        indicatorHand.gameObject.SetActive(false);
                        break;
                    case 35:
                        indicatorHand.gameObject.SetActive(false);
                        break;
                    case 39:
                        nodePath = "Canvas/PanelMain/Button Task";
                        break;
                    case 40:
                        nodePath = "Canvas/PanelTask/GameObject/bot/Button OK";
                        break;

                }

                // This local shadows the target field, hence this.target below.
                GameObject target = GameObject.Find(nodePath);
                if (target)
                {
                    this.target = target.transform;
                    // Steps 8, 9 and 31 to 36 don't hook the element's own button, so clicking it
                    // does not advance the tutorial from here.
                    if (CurrentTutorialId != 8 &&
                        CurrentTutorialId != 9 &&
                        CurrentTutorialId != 31 &&
                        CurrentTutorialId != 32 &&
                        CurrentTutorialId != 33 &&
                        CurrentTutorialId != 34 &&
                        CurrentTutorialId != 35 &&
                        CurrentTutorialId != 36)
                    {
                        Button btn = this.target.GetComponent<Button>();
                        if (btn)
                        {
                            btn.onClick.AddListener(OnBtnClick);
                        }
                    }
                    // Placement is saved before reparenting so Regain can put the element back;
                    // these saved fields are shared with the bar lifted in step 17.
                    lastParent = this.target.parent;
                    lastPostion = this.target.position;
                    lastSiblingIndex = this.target.GetSiblingIndex();

                    // Under the indicator, inside the overlay placed last among its siblings, the
                    // element draws above the mask; as first child it stays behind the arrow, hand
                    // and text.
                    this.target.SetParent(indicator.transform);
                    this.target.SetAsFirstSibling();
                    indicatorArrow.gameObject.SetActive(false);
                    if (_currentTutorialID == 9 || _currentTutorialID == 32)
                    {
                        indicatorHand.position = target2.position;
                    }
                    else if (_currentTutorialID == 34)
                    {
                        indicatorHand.localPosition = new Vector3(-440, -90);
                    }
                    else
                    {
                        // Element and hand are now both children of indicator, so copying
                        // localPosition puts the hand on the element.
                        indicatorHand.localPosition = this.target.localPosition;
                    }
                    hasTarget = true;
                }

            }

        }


    }
    void BattleSceneHighLight()//战斗界面高亮
    {

        // Battle steps 13 to 19 and 37; step 18 has no case and only gets the mask turned off and
        // hasTarget cleared.
        if (CurrentTutorialId > 12 && CurrentTutorialId <= 19 || CurrentTutorialId == 37)
        {
            if (TutorialObj != null)
            {
                hasTarget = false;
                // Turning off the mask Image and its button lets touches reach the battle scene
                // underneath; cases 16, 17, 19 and 37 turn parts of it back on.
                TutorialObj.GetComponent<Image>().enabled = false;
                TutorialObj.GetComponent<UnityEngine.UI.Button>().interactable = false;
                switch (CurrentTutorialId)
                {
                    case 13:
                    case 14:
                        indicatorArrow.gameObject.SetActive(false);

                        // Step 13 points at a board object, step 14 at a battle panel element;
                        // both then pause the battle via a notification.
                        target2 = GameObject.Find(_currentTutorialID == 13 ? "Board/1" : "Canvas/PanelBattle/1");

                        indicatorHand.position = target2.transform.position;
                        NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnPause);
                        break;
                    case 15:
                        {
                            indicatorArrow.gameObject.SetActive(false);
                            target2 = GameObject.Find("Board/Food(Clone)");
                            indicatorHand.position = target2.transform.position;
                            // End values are computed when the sequence is built, so a hand
                            // starting at local y 0 moves to 300, -300, 300, -300, one second per
                            // leg, four seconds in all.
                            Sequence se = DOTween.Sequence();
                            se.Append(indicatorHand.transform.DOLocalMoveY(indicatorHand.localPosition.y + 300, 1));
                            se.Append(indicatorHand.transform.DOLocalMoveY(indicatorHand.localPosition.y - 300, 1));
                            se.Append(indicatorHand.transform.DOLocalMoveY(indicatorHand.localPosition.y + 300, 1));
                            se.Append(indicatorHand.transform.DOLocalMoveY(indicatorHand.localPosition.y - 300, 1));
                        }
                        break;
                    case 16:
                        indicatorArrow.gameObject.SetActive(false);
                        indicatorHand.gameObject.SetActive(false);
                        TutorialObj.GetComponent<Image>().enabled = true;
                        // The mask image blocks input here while its button stays
                        // non-interactable, so delayExec2 pages the dialogs instead of clicks.
                        isInteractable = true;
                        StartCoroutine(delayExec2());
                        break;
                    case 17:
                        {
                            indicatorArrow.gameObject.SetActive(true);
                            indicatorHand.gameObject.SetActive(false);
                            TutorialObj.GetComponent<Image>().enabled = true;
                            TutorialObj.GetComponent<Button>().interactable = true;

                            indicator.SetActive(true);
                            // The top bar is shown full, lifted above the mask like a main-scene
                            // target and marked by the arrow; hasTarget2 lets Regain empty and
                            // restore it.
                            target2 = GameObject.Find("Canvas/PanelBattle/Image Top/bar");
                            target2.GetComponent<Image>().fillAmount = 1;
                            lastParent = target2.transform.parent;
                            lastPostion = target2.transform.position;
                            lastSiblingIndex = target2.transform.GetSiblingIndex();
                            target2.transform.SetParent(indicator.transform);
                            target2.transform.SetAsFirstSibling();
                            indicatorArrow.position = target2.transform.position;
                            NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnPause);
                            hasTarget2 = true;
                            isInteractable = true;
                        }
                        break;
                    case 19:
                    case 37:
                        {
                            indicatorArrow.gameObject.SetActive(false);
                            indicatorHand.gameObject.SetActive(false);
                            TutorialObj.GetComponent<Image>().enabled = true;
                            TutorialObj.GetComponent<UnityEngine.UI.Button>().interactable = true;
                            // Step 19 resumes the battle; step 37 posts the round-resume
                            // notification instead.
                            NotificationCenter.DefaultCenter().PostNotification(_currentTutorialID == 19 ? NotificationType.OnResume : NotificationType.OnResumeRound);
                            isInteractable = true;
                        }
                        break;
                }
            }
        }

    }







    /// <summary>
    /// Only types 0, 1 and 2 change the panels; any other type leaves them as they were.
    /// </summary>
    void Show()
    {
        switch (type)
        {
            case 0:
                character.SetActive(true);
                // Step 17 keeps the indicator visible because BattleSceneHighLight points its
                // arrow at the lifted bar.
                if (_currentTutorialID != 17)
                    indicator.SetActive(false);
                reward.SetActive(false);
                // Slot 1 gets the step's first line; slots 2 to 4 are revealed later by
                // ShowDialog.
                dialogs[1].First().Value.text = dialog1;
                dialogs[2].First().Key.SetActive(false);
                dialogs[3].First().Key.SetActive(false);
                dialogs[4].First().Key.SetActive(false);
                break;
            case 1:
                character.SetActive(false);
                indicator.SetActive(true);
                reward.SetActive(false);
                indicatorText.text = dialog1;
                break;
            case 2:
                character.SetActive(false);
                indicator.SetActive(false);
                reward.SetActive(true);
                rewardText.text = dialog1;
                SetRewardImage();
                break;
        }
    }

    void SetRewardImage()
    {
        // Only steps 2, 3 and 21 set a sprite; other reward steps keep the sprite assigned last.
        switch (_currentTutorialID)
        {
            case 2:
                rewardImage.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/pan6");
                break;
            case 3:
                rewardImage.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/caipu");
                break;
            case 21:
                rewardImage.sprite = Singleton<ResourceManager>.Instance.LoadSprite("Food/con3");
                break;
        }
    }



    /// <summary>
    /// Reveals the next of dialogs 2 to 4 and returns false, or resets dialogIdx to 2 and returns
    /// true when the next line is empty or all are shown. With dialog2 set and dialog3 empty, the
    /// first call shows dialog2 (false) and the second returns true.
    /// </summary>
    bool ShowDialog()
    {
        if (dialogIdx < 5)
        {
            KeyValuePair<GameObject, Text> pair = dialogs[dialogIdx].First();
            switch (dialogIdx)
            {
                case 2:
                    if (string.IsNullOrEmpty(dialog2))
                    {
                        dialogIdx = 2;
                        return true;
                    }
                    pair.Value.text = dialog2;
                    pair.Key.SetActive(true);
                    break;
                case 3:
                    if (string.IsNullOrEmpty(dialog3))
                    {
                        dialogIdx = 2;
                        return true;
                    }
                    pair.Value.text = dialog3;
                    pair.Key.SetActive(true);
                    break;

                case 4:
                    if (string.IsNullOrEmpty(dialog4))
                    {
                        dialogIdx = 2;
                        return true;
                    }
                    pair.Value.text = dialog4;
                    pair.Key.SetActive(true);
                    break;
            }
            // After dialog4 this reaches 5, and the next call ends the sequence.
            dialogIdx++;
            return false;
        }
        dialogIdx = 2;
        return true;
    }

    public void OnBtnClick()
    {
        // Each click first pages the dialog; only when ShowDialog reports the lines done does the
        // step act.
        if (!ShowDialog())
            return;

        if (_currentTutorialID == 21)
        {
            // Step 21 calls addCoin with 5000 on the PanelTutorial3 window through Utils once its
            // dialog is done.
            Utils.CallMethod("PanelTutorial3", "addCoin", 5000);
        }

        // Step 17 advances before the checks below, so isWait and the switch read step 18's entry.
        if (_currentTutorialID == 17)
            CurrentTutorialId++;

        // isInteractable stays false from a click until TutorialInit or Freshen sets it again, so
        // clicks during timed actions are ignored; waiting steps with no case stay locked until
        // TutorialInit runs again.
        if (isInteractable)
        {
            isInteractable = false;

            if (isWait)
            {
                switch (CurrentTutorialId)
                {
                    case 19:
                        NotificationCenter.DefaultCenter().PostNotification(NotificationType.OnResume);
                        Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");
                        break;
                    case 23:
                        Regain();
                        StartCoroutine(delayExec(0.5f, () =>
                        {
                            Singleton<GUIManager>.Instance.HideWindow("PanelSecretShop");
                            Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");
                        }));
                        StartCoroutine(delayExec(0.9f, () =>
                        {
                            // Increments the field directly; TutorialInit then writes it through
                            // the property, which caps and saves it, so step 23 becomes 24 at 0.9
                            // s, after the hide at 0.5 s.
                            TutorialInit(_currentTutorialID += 1);
                        }));
                        break;
                    case 24:
                        Singleton<GUIManager>.Instance.HideWindow("PanelSecretShop");
                        // After the panel is hidden, the delayed action unlocks, restores the
                        // lifted element, moves to the next step and redraws.
                        StartCoroutine(delayExec(0.8f, () =>
                        {
                            isInteractable = true;
                            Regain();
                            CurrentTutorialId += 1;
                            Freshen();
                        }));
                        break;
                    case 26:
                        // Restores the element and hides the overlay without advancing, so step 26
                        // stays current.
                        Regain();
                        StartCoroutine(delayExec(0.5f, () =>
                        {
                            Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");

                        }));
                        break;
                    case 27:
                        Singleton<GUIManager>.Instance.HideWindow("PanelDraw");
                        StartCoroutine(delayExec(0.8f, () =>
                        {
                            isInteractable = true;
                            Regain();
                            CurrentTutorialId += 1;
                            Freshen();
                        }));
                        break;
                    case 37:
                        Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");
                        break;
                    case 41:
                        // 41 is the cap of CurrentTutorialId, so this is the final step; clearing
                        // hasTarget keeps a later Regain from moving the lifted element.
                        isInteractable = false;
                        hasTarget = false;
                        Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");
                        break;
                }
            }
            else
            {
                // Regain must run before the next step's highlight, which overwrites target and
                // the saved placement.
                Regain();
                CurrentTutorialId += 1;
                Freshen();
            }
        }
    }

    /// <summary>
    /// Undoes the lifts made by the highlight methods from the shared saved parent, sibling index
    /// and world position, and detaches OnBtnClick so the restored button no longer advances the
    /// tutorial.
    /// </summary>
    void Regain()
    {
        if (hasTarget)
        {
            target.SetParent(lastParent);
            target.SetSiblingIndex(lastSiblingIndex);
            target.position = lastPostion;
            hasTarget = false;
            Button btn = target.GetComponent<Button>();
            if (btn)
            {
                btn.onClick.RemoveListener(OnBtnClick);
            }
        }
        if (hasTarget2)
        {
            // The bar was shown full for step 17 and is emptied again on restore.
            target2.GetComponent<Image>().fillAmount = 0;
            target2.transform.SetParent(lastParent);
            target2.transform.SetSiblingIndex(lastSiblingIndex);
            target2.transform.position = lastPostion;
            hasTarget2 = false;
            Button btn = target2.transform.GetComponent<Button>();
            if (btn)
            {
                btn.onClick.RemoveListener(OnBtnClick);
            }
        }
    }




    /// <summary>
    /// Runs cb once after time seconds; a null cb is skipped.
    /// </summary>
    IEnumerator delayExec(float time, Action cb)
    {
        yield return new WaitForSeconds(time);
        cb?.Invoke();
    }
    //倒计时结束自动点击
    IEnumerator delayExec2()
    {
        // Waits 2 s, then reveals one dialog every 1.5 s until ShowDialog reports the end, and
        // hides the overlay without changing the step.
        yield return new WaitForSeconds(2f);
        while (!ShowDialog())
        {
            yield return new WaitForSeconds(1.5f);
        }
        Singleton<GUIManager>.Instance.HideWindow("PanelTutorial3");

    }





    UnityEngine.Transform indicatorArrow, indicatorHand;
    /// <summary>
    /// Single saved placement of the element lifted last, written by MainSceneHighLight and step 17
    /// and read by Regain.
    /// </summary>
    private Transform lastParent;
    private int lastSiblingIndex;
    private Transform target;
    private Vector3 lastPostion;
    private bool hasTarget = false;
    string nodePath;
    GameObject target2;
    private Image rewardImage;
    /// <summary>
    /// Next slot for ShowDialog; starts at 2 because Show already fills slot 1.
    /// </summary>
    int dialogIdx = 2;
    /// <summary>
    /// isInteractable gates OnBtnClick's step actions; hasTarget2 marks the lifted battle bar.
    /// </summary>
    bool isInteractable, hasTarget2 = false;
}
