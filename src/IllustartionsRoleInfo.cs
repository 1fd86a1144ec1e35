/*
 * Drives a role detail panel in the illustration book. It fills the name, the description and two
 * portrait images. It colours a row of chapter buttons and wires them so unlocked ones open a
 * GuestTalk chapter view and locked ones only play the click sound. SetChapter reads the current
 * customer from Illustrations and SetChapter2 reads it from role, so each needs its matching
 * reference assigned. Reward buttons appear per chapter only when the data manager reports a
 * claimable reward. The back button returns the Illustrations panel to its list view and hides
 * this one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 图鉴人物详细信息界面UI item.
/// </summary>
public class IllustartionsRoleInfo : MonoBehaviour
{
    /// <summary>
    /// 立绘.
    /// </summary>
    public Image icon;
    /// <summary>
    /// Receives the sprite passed as the icon argument of SetRoleIcon, while the icon field
    /// receives the head sprite.
    /// </summary>
    public Image icon2;
    /// <summary>
    /// 简介文本.
    /// </summary>
    public Text txtInfo;
    /// <summary>
    /// 名称文本.
    /// </summary>
    public Text txtRoleName;
    /// <summary>
    /// 返回按钮.
    /// </summary>
    public Button btnBack;
    /// <summary>
    /// 下一页按钮.
    /// </summary>
    public Button btnNextPage;
    /// <summary>
    /// 上一页按钮.
    /// </summary>
    public Button btnPrevious;

    /// <summary>
    /// 图鉴人物界面.
    /// </summary>
    public UIIllustrations Illustrations;

    /// <summary>
    ///  人设界面.
    /// </summary>
    public UIRole role;

    /// <summary>
    /// 章节列表.
    /// </summary>
    public List<Button> chapterBtn;

    /// <summary>
    /// 章节名称列表.
    /// </summary>
    public List<Text> txtChapterName;

    /// <summary>
    /// One reward button per chapter; SetChapterReard uses the list position both as the chapter
    /// index given to the data manager and as the index into the customer's chapterReward array.
    /// </summary>
    public List<Button> btnChapterReward = new List<Button>();

    /// <summary>
    /// 星级进度条.
    /// </summary>
    public Image sliStartLevel;

    /// <summary>
    /// 图鉴图标.
    /// </summary>
    public Sprite sprUnlock;

    /// <summary>
    /// 图鉴图标.
    /// </summary>
    public Sprite sprNotUnlock;

    public Transform tranNew;

    /// <summary>
    /// 设置名字.
    /// </summary>
    /// <param name="roleName">Role name.</param>
    public void SetName(string roleName)
    {
        UITool.SetText(txtRoleName, roleName);
    }

    /// <summary>
    /// 设置前情简介.
    /// </summary>
    /// <param name="roleInfo">Role info.</param>
    public void SetRoleInfo(string roleInfo)
    {
        UITool.SetText(txtInfo, roleInfo);
    }

    /// <summary>
    /// 设置人物头像.
    /// </summary>
    public void SetRoleIcon(string icon, string head)
    {
		// The head sprite goes to the icon field and the icon sprite goes to icon2. The icon
		// parameter hides the field, hence this.icon here and the bare parameter below.
		UITool.SetImg(this.icon, ResourceManager.GetInstance().GetSprite(head,SpriteType.Npc),true);
		UITool.SetImg(icon2,ResourceManager.GetInstance().GetSprite(icon,SpriteType.Npc),true);
    }

    /// <summary>
    /// 设置章节.
    /// </summary>
    public void SetChapter(int Num,bool canRead = true)
    {
        // Buttons with an index below Num are unlocked. For example, Num 2 with four buttons
        // unlocks 0 and 1 and locks 2 and 3; Num 0 or less locks them all. txtChapterName needs at
        // least as many entries as chapterBtn.
        for (var i = 0; i < chapterBtn.Count; i++)
        {
            if (i < Num)
            {
                // A C# for loop shares one i across iterations, so without this copy every click
                // handler would see the final i and open the wrong chapter.
                var _index = i;
                chapterBtn[_index].image.sprite = sprUnlock;
                txtChapterName[_index].color = new Color(0.90f, 0.82f, 0.76f, 1f);
                // When canRead is false, an unlocked button keeps its unlocked look but only plays
                // the sound.
                UITool.ResetBtnEvent(chapterBtn[_index], ()=>{
                    if (canRead) {
                        OpenChapter(_index);
                    }
                    SoundManager.GetInstance().PlayBtnSound();
                });
            }
            else
            {
                chapterBtn[i].image.sprite = sprNotUnlock;
                txtChapterName[i].color = new Color(0.39f, 0.39f, 0.39f, 1f);
                // Locked buttons get a handler too, so a click still gives audio feedback.
                UITool.ResetBtnEvent(chapterBtn[i], SoundManager.GetInstance().PlayBtnSound);
            }
        }
    }

    /// <summary>
    /// 设置章节2.
    /// </summary>
    public void SetChapter2(int Num)
    {
        // Same unlock rule as SetChapter, but unlocked buttons always open, through OpenChapter2
        // and the customer held by role.
        for (var i = 0; i < chapterBtn.Count; i++)
        {
            if (i < Num)
            {
                var _index = i;
                chapterBtn[_index].image.sprite = sprUnlock;
                txtChapterName[_index].color = new Color(0.90f, 0.82f, 0.76f, 1f);
                UITool.ResetBtnEvent(chapterBtn[_index], () => {
                    OpenChapter2(_index);
                    SoundManager.GetInstance().PlayBtnSound();
                });
            }
            else
            {
                chapterBtn[i].image.sprite = sprNotUnlock;
                txtChapterName[i].color = new Color(0.39f, 0.39f, 0.39f, 1f);
                UITool.ResetBtnEvent(chapterBtn[i], SoundManager.GetInstance().PlayBtnSound);
            }
        }
    }

    /// <summary>
    /// 设置章节名称.
    /// </summary>
    public void SetChapterName(int index, string name)
    {
        UITool.SetText(txtChapterName[index], name);
    }

    public void SetChapterReard(bool show, int customer)
    {
        // With show false, every reward button is hidden. Otherwise a button stays visible only
        // while CanGetChapterReward holds for this customer and chapter index.
        for (var i = 0; i < btnChapterReward.Count; i++)
        {
            var _index = i;
            var _show = show && SingleInstance<CustomerDataManager>.GetInstance().CanGetChapterReward(customer,_index);
            if (_show)
            {
                // Maps the chapter index to a reward id through the customer's chapterReward list,
                // then reads that reward's type. Only Decoration rewards replace the sprite on the
                // button's first child image; other types keep the child's existing sprite.
                var reward = (RewardType)SingleInstance<CoreStaticData>.GetInstance().RewardDic[SingleInstance<CoreStaticData>.GetInstance().CustomerDic[customer].chapterReward[_index]].rewardType;

                if (reward == RewardType.Decoration)
                {
                    UITool.SetImg(btnChapterReward[_index].transform.GetChild(0).gameObject.GetComponent<Image>(),
                        ResourceManager.GetInstance().GetSprite(UITool.GetRewardIcon(reward),SpriteType.Common), false);
                }
            }
            UITool.SetGameObjectActive(btnChapterReward[_index], _show);
            if (_show)
            {
                UITool.ResetBtnEvent(btnChapterReward[_index], () => {
                    // The button is hidden first, then the reward for this customer and chapter
                    // index is claimed.
                    UITool.SetGameObjectActive(btnChapterReward[_index], false);
                    SingleInstance<CustomerDataManager>.GetInstance().GetChapterReward(customer, _index);
                });
            }
        }
    }

    /// <summary>
    /// 设置开始等级.
    /// </summary>
    /// <param name="velue">Velue.</param>
    public void SetStartLevel(float velue)
    {
        // Unity clamps fillAmount to the 0 to 1 range, so 0.6 fills 60 percent of the bar and 1.5
        // fills it fully.
        sliStartLevel.fillAmount = velue;
    }

    /// <summary>
    /// 开启章节界面.
    /// </summary>
    private void OpenChapter(int index)
    {
        // index comes from the button position, so the customer's chapter list must have an entry
        // for every unlocked button.
        var chapter = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[Illustrations.CurrCustomerId].chapter[index];
        UICenter.instance.ShowUIWithData(UICtrlType.GuestTalk, new UIDataChapter(chapter, Illustrations.CurrCustomerId, false, null));
    }

    /// <summary>
    /// 开启章节界面.
    /// </summary>
    private void OpenChapter2(int index)
    {
        // Same lookup as OpenChapter, but keyed by the customer currently held by role.
        var chapter = SingleInstance<CoreStaticData>.GetInstance().CustomerDic[role.CurrCustomerId].chapter[index];
		UICenter.instance.ShowUIWithData(UICtrlType.GuestTalk, new UIDataChapter(chapter, role.CurrCustomerId, false, null));
    }

    /// <summary>
    /// Must be called before the back button does anything, because the click handler is only
    /// assigned here.
    /// </summary>
    public void SetBackBtn()
    {
        UITool.ResetBtnEvent(btnBack, ()=>{
            Back();
            SoundManager.GetInstance().PlayBtnSound();
        });
    }

    /// <summary>
    /// 返回按钮.
    /// </summary>
    private void Back()
    {
        // The panel type follows the view type: the Recipes view returns to the recipe panel, and
        // every other view returns to the customer panel.
        if (Illustrations.currViewType == UIIllustrations.ViewType.Recipes)
        {
            Illustrations.currPanelType = UIIllustrations.PanelType.Recipes;
        }
        else
        {
            Illustrations.currPanelType = UIIllustrations.PanelType.Customer;
        }
        UITool.SetGameObjectActive(Illustrations.texPageNum.transform, true);
        UITool.SetGameObjectActive(Illustrations.roleBtnParent, true);
        UITool.SetGameObjectActive(Illustrations.buttonParent, true);
        UITool.SetGameObjectActive(transform, false);
    }

    public void SetNew(bool value)
    {
        UITool.SetGameObjectActive(tranNew, value);
    }
}
