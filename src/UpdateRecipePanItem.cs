/*
 * Shows one pan entry's icon from the Common sprite set. SetIsOwnPan also draws an unowned pan as
 * a black silhouette under a question mark, and SetNew toggles its new badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateRecipePanItem : MonoBehaviour
{
    public Image imgIcon;
    public Button btnThis;
    public Image imgQuestion;
    public Transform tranNew;


    public void SetIcon(string name)
    {
        // Leaves colour and the question mark as they were.
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Common), true);
    }

    public void SetIsOwnPan(string name, bool isown) 
    {
        UITool.SetImg(imgIcon, SingleInstance<ResourceManager>.GetInstance().GetSprite(name, SpriteType.Common), true);
        if (isown)
        {
            imgIcon.color = Color.white;
            UITool.SetGameObjectActive(imgQuestion,false);
        } 
        else
        {
            imgIcon.color = Color.black;
            UITool.SetGameObjectActive(imgQuestion, true);
        }
    }

    public void SetNew(bool value)
    {
        UITool.SetGameObjectActive(tranNew, value);
    }
}
