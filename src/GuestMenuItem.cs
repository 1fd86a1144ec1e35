/*
 * Fills one recipe entry in a guest menu with a name, money text, a Recipe-type background sprite,
 * up to three prop icons, and chosen, new and question markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuestMenuItem : MonoBehaviour
{
	public Text txtName;
	public Image imgBg;
	public Image imgChosen;
	public Button btnThis;
	public Transform tranNew;
	public Transform tranQuestion;
	public Transform tranBG;
	public Text txtMenuMoney;
	public Image prop1;
	public Image prop2;
	public Image prop3;

	public void SetName(string name)
	{
		UITool.SetText (txtName, name);
	}

	public void SetBg(string img)
	{
		UITool.SetImg (imgBg, ResourceManager.GetInstance ().GetSprite (img, SpriteType.Recipe), false);
	}

	public void SetChosen(bool isChosen)
	{
		UITool.SetGameObjectActive (imgChosen, isChosen);
	}

	/// <summary>
	/// A disabled entry stops taking clicks, shows the question marker and tints the background
	/// black. An enabled entry gets a white tint, which leaves the sprite's colours as they are.
	/// </summary>
	public void SetBtnEnableChosen(bool isChosen)
	{
		btnThis.interactable = isChosen;
		UITool.SetGameObjectActive (tranQuestion, !isChosen);

		if (isChosen) 
		{
			imgBg.color = Color.white;
		} 
		else 
		{
			imgBg.color = Color.black;
		}
	}

	public void SetNewFood(bool isNew)
	{
		UITool.SetGameObjectActive (tranNew, isNew);
	}

	public void SetPropImage(string prop1,string prop2,string prop3)
	{
		UITool.SetImg (this.prop1, ResourceManager.GetInstance ().GetSprite (prop1), false);
		UITool.SetImg (this.prop2, ResourceManager.GetInstance ().GetSprite (prop2), false);
		UITool.SetImg (this.prop3, ResourceManager.GetInstance ().GetSprite (prop3), false);

		// An empty third prop name hides that image, so a two-prop recipe shows only two icons.
		if (prop3 == string.Empty) {
			UITool.SetGameObjectActive (this.prop3.transform, false);
		} else {
			UITool.SetGameObjectActive (this.prop3.transform, true);
		}


	}

	/// <summary>
	/// All three icons are toggled at once, so calling this with true after SetPropImage shows an
	/// empty third slot again; whichever call comes later wins.
	/// </summary>
	public void SetPropImageActive(bool active)
	{
		UITool.SetGameObjectActive (prop1.transform, active);
		UITool.SetGameObjectActive (prop2.transform, active);
		UITool.SetGameObjectActive (prop3.transform, active);
	}

	public void SetMenuMoney(string money)
	{
		UITool.SetText (txtMenuMoney, money);
	}

	public void SetBGActive(bool active)
	{
		UITool.SetGameObjectActive (tranBG, active);
	}

}
