/*
 * A prop entry that shows a name, a count, an icon and a description, with a toggle that only
 * displays whether the prop is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropItem : MonoBehaviour
{
    public Toggle btnThis;
    public Text txtName;
    public Text txtNumber;
    public Image imgIcon;
    public Text txtDesc;

    public int id;

    public void SetPropName(string name)
    {
        UITool.SetText(txtName, name);
    }

    public void SetPropNumber(int number)
    {
        UITool.SetText(txtNumber, number.ToString());
    }
    /// <summary>
    /// Setting isOn also disables interaction, so from then on the toggle only shows state and the
    /// player cannot change it.
    /// </summary>
    public void SetPropIsOn(bool IsOn)
    {
        btnThis.isOn = IsOn;
        btnThis.interactable = false;
    }
    public void SetPropIcon(string name)
    {
		UITool.SetImg(imgIcon, ResourceManager.GetInstance().GetSprite(name, SpriteType.Common), true);
    }
    public void SetDesc(string content)
    {
        UITool.SetText(txtDesc, content);
    }
}
