/*
 * Acts as the detail page for one entry of a UIIllustrations view. It shows the recipe sprite,
 * name, time, price, info text, pan and prop icons, and a star rating. SetBackBtn must be called
 * to wire the back button; pressing it restores the parent's list view and hides this page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class IllustartionsMenuInfo : MonoBehaviour
{
    public Image icon;
    public Text txtMenuName;
    public Text txtMakeTime;
    public Text txtPrice;
    public Text txtInfo;
    public Button btnNext;
    public Button btnPrevious;
    public Button btnBack;
    public UIIllustrations Illustrations;
    public Transform tranNew;
    public Button btnShare;

    public Image pan;
    public Image prop1;
    public Image prop2;
    public Image prop3;
    public Text txtProp1;
    public Text txtProp2;
    public Text txtProp3;

    public List<Transform> starLevel = new List<Transform>();
    public List<Transform> starLevel2 = new List<Transform>();

    public void SetIma(string imaname)
    {
        UITool.SetImg(icon, ResourceManager.GetInstance().GetSprite(imaname,SpriteType.Recipe));
    }

    public void SetMenuName(string menuname)
    {
        UITool.SetText(txtMenuName, menuname);
    }

    /// <summary>
    /// The sum is shown only when the second time is positive; for example, 3 and 2 show "5", while
    /// 3 and 0 show "3".
    /// </summary>
    public void SetMakeTime(float time1 ,float time2)
    {
        if(time2 > 0)
        {
            UITool.SetText(txtMakeTime, (time1+time2).ToString());
        }
        else
        {
            UITool.SetText(txtMakeTime, time1.ToString());
        }
    }

    public void SetPrice(string price)
    {
        UITool.SetText(txtPrice, price);
    }

    public void SetMenuInfo(string info)
    {
        UITool.SetText(txtInfo, info);
    }

    public void SetPagingIsOn(bool ison)
    {
        UITool.SetGameObjectActive(btnNext.transform, ison);
        UITool.SetGameObjectActive(btnPrevious.transform, ison);
    }

    /// <summary>
    /// Both star lists are hidden first. An even level of 2 or more shows only the first level/2
    /// entries of starLevel; for example, 6 shows three. Any other level shows level/2 entries of
    /// starLevel and level - level/2 entries of starLevel2: 5 shows two and three, 1 shows one of
    /// starLevel2, and 0 shows none. Each list needs at least that many entries.
    /// </summary>
    public void SetStarLevel(int level)
    {
        if(level%2 == 0 && level != 1 && level != 0)
        {
            for(int i= 0;i<starLevel.Count;i++)
            {
                UITool.SetGameObjectActive(starLevel[i],false);
            }
            for (int j = 0; j < starLevel2.Count; j++)
            {
                UITool.SetGameObjectActive(starLevel2[j],false);
            }
            for (int k = 0;k<(level/2);k++)
            {
                UITool.SetGameObjectActive(starLevel[k],true);
            }
        }
        else
        {
            for (int i = 0; i < starLevel.Count; i++)
            {
                UITool.SetGameObjectActive(starLevel[i], false);
            }
            for (int j = 0; j < starLevel2.Count; j++)
            {
                UITool.SetGameObjectActive(starLevel2[j], false);
            }
            for (int k = 0; k < (level/2); k++)
            {
                if(level != 1&& level != 0)
                {
                    UITool.SetGameObjectActive(starLevel[k], true);
                }
            }
            for(int k = 0; k < (level - level/2); k++)
            {
                UITool.SetGameObjectActive(starLevel2[k], true);
            }
        }
    }

    public void SetBackBtn()
    {
        UITool.ResetBtnEvent(btnBack, () =>
        {
			Back();

            SoundManager.GetInstance().PlayBtnSound();
        });
    }

	/// <summary>
	/// Any view type other than Recipes falls back to the Customer panel. The parent's page number
	/// and button groups are shown again before this object is deactivated, so the list is visible
	/// once the detail page closes.
	/// </summary>
	void Back()
	{
		if (Illustrations.currViewType == UIIllustrations.ViewType.Recipes) {

			Illustrations.currPanelType = UIIllustrations.PanelType.Recipes;
		} else {
			Illustrations.currPanelType = UIIllustrations.PanelType.Customer;
		}

		UITool.SetGameObjectActive (Illustrations.texPageNum.transform, true);
		UITool.SetGameObjectActive (Illustrations.menuBtnParent, true);
		UITool.SetGameObjectActive(Illustrations.buttonParent, true);
		UITool.SetGameObjectActive(transform, false);
	}

	/// <summary>
	/// An empty third prop name hides that image. The pan and the first two props are always given
	/// sprites and keep their current active state.
	/// </summary>
	public void SetPropImage(string pan,string prop1,string prop2,string prop3)
	{
		UITool.SetImg (this.pan, ResourceManager.GetInstance ().GetSprite (pan), false);
		UITool.SetImg (this.prop1, ResourceManager.GetInstance ().GetSprite (prop1), false);
		UITool.SetImg (this.prop2, ResourceManager.GetInstance ().GetSprite (prop2), false);
		UITool.SetImg (this.prop3, ResourceManager.GetInstance ().GetSprite (prop3), false);

		if (prop3 == string.Empty) {
			UITool.SetGameObjectActive (this.prop3.transform, false);
		} else {
			UITool.SetGameObjectActive (this.prop3.transform, true);
		}

	}

	public void SetPropText(string txt1,string txt2,string txt3)
	{
		UITool.SetText (txtProp1, txt1);
		UITool.SetText (txtProp2, txt2);
		UITool.SetText (txtProp3, txt3);
	}
}
