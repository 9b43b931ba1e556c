using UnityEngine;

/// <summary>
/// The player's look: custom when the random-character reward set one for the match, otherwise the
/// selected items. In the shop a clicked item is previewed until the selection changes.
/// </summary>
public class PlayerSkinSetter : SkinSetterBase {

	public static CustomizeData custom;

	void OnEnable(){
		ItemButton.OnChangeSkin += PreviewSkin;
		ItemButton.OnChangeFace += PreviewFace;
		ItemButton.OnChangeHair += PreviewHair;
		ItemButton.OnChangeHelmet += PreviewHelmet;
		ItemButton.OnChangeWeapon += PreviewWeapon;
		ItemInfo.OnChangedItemSelected += SetSelected;
		SetSelected();
	}

	void OnDisable(){
		ItemButton.OnChangeSkin -= PreviewSkin;
		ItemButton.OnChangeFace -= PreviewFace;
		ItemButton.OnChangeHair -= PreviewHair;
		ItemButton.OnChangeHelmet -= PreviewHelmet;
		ItemButton.OnChangeWeapon -= PreviewWeapon;
		ItemInfo.OnChangedItemSelected -= SetSelected;
	}

	void SetSelected(){
		if(custom != null){
			SetSkin(custom);
			return;
		}

		SetSkin(SkinInfo.GetSelected(),FaceInfo.GetSelected(),HairInfo.GetSelected(),HelmetInfo.GetSelected(),WeaponInfo.GetSelected());
	}

	void PreviewSkin(int index){
		skin = GuiManager.skins[index];
		Show();
	}

	void PreviewFace(int index){
		face = GuiManager.faces[index];
		Show();
	}

	void PreviewHair(int index){
		hair = GuiManager.hairs[index];
		Show();
	}

	void PreviewHelmet(int index){
		helmet = GuiManager.helmets[index];
		Show();
	}

	void PreviewWeapon(int index){
		weapon = GuiManager.weapons[index];
		Show();
	}
}
