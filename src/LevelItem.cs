/*
 * A level entry on a map that sets its name, a chosen highlight, a spot marker and two background
 * pieces. It also sets a reward image that previews either a role or a level reward.
 * SetRoleRewardBg and SetLevelRewardBg both write rewardBg and tranQuestion, so the last one
 * called decides their state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public Button btnThis;
    public Button btnThis2;
    public Button btnThis3;
    public Text txtName;
    public int index;
    public Transform chosen;
    public Transform spot;
    public Transform tranQuestion;
    public Image rewardBg;
    public Transform tranNameBG;
    public Transform tranOtherBG;

    public void SetLevelName(string name)
    {
        UITool.SetText(txtName, name);
    }

    public void SetChosenImage(bool Ison)
    {
        UITool.SetGameObjectActive(chosen, Ison);
    }
    public void SetRoleRewardBg(string name,bool isown)
    {
        UITool.SetImg(rewardBg, ResourceManager.GetInstance().GetSprite(name, SpriteType.Npc), true);
        UITool.SetGameObjectActive(tranQuestion, !isown);
        // The question mark shows only while the role is not owned; the image always shows, black
        // until the role is owned and white after.
        UITool.SetGameObjectActive(rewardBg, true);
        if (isown)
        {
            rewardBg.color = Color.white;
        }
        else
        {
            rewardBg.color = Color.black;
        }
    }
    /// <summary>
    /// Clears any role-preview state by hiding the question mark and resetting the colour to white.
    /// The image then ends visible only when isopen is false, so an opened level hides its reward.
    /// </summary>
    public void SetLevelRewardBg(bool isopen, string name)
    {
        UITool.SetGameObjectActive(tranQuestion, false);
        rewardBg.color = Color.white;
        UITool.SetGameObjectActive(rewardBg, true);
        UITool.SetImg(rewardBg, ResourceManager.GetInstance().GetSprite(name,SpriteType.Common), true);
        UITool.SetGameObjectActive(rewardBg, !isopen);
    }
    public void ChangeNamebgActive(bool active)
    {
        UITool.SetGameObjectActive(tranNameBG, active);
    }
    public void ChangeOtherbgActive(bool active)
    {
        UITool.SetGameObjectActive(tranOtherBG, active);
    }
    /// <summary>
    /// isOpen true shows the spot and false hides it.
    /// </summary>
    public void CloseLastLevelSpot(bool isOpen)
    {
        UITool.SetGameObjectActive(spot, isOpen);
    }
    public void ChangeRewardImg(bool active)
    {
        UITool.SetGameObjectActive(rewardBg, active);
    }
}
