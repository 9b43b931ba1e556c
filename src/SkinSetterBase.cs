using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses a character model: the skin and face textures on their renderers, and the one hair,
/// helmet and weapon object whose place in the model's lists is the item's index. A missing hair,
/// helmet or weapon shows none of that kind.
/// </summary>
public class SkinSetterBase : MonoBehaviour {

	/// <summary>
	/// A look as indices of GuiManager's lists; a new one is a random look.
	/// </summary>
	[System.Serializable]
	public class CustomizeData {
		public int skin, face, hair, helmet, weapon;

		public CustomizeData(){
			skin = Random.Range(0,GuiManager.skins.Count);
			face = Random.Range(0,GuiManager.faces.Count);
			hair = Random.Range(0,GuiManager.hairs.Count);
			helmet = Random.Range(0,GuiManager.helmets.Count);
			weapon = Random.Range(0,GuiManager.weapons.Count);
		}
	}

	[Header("Model")]
	public Renderer body;
	public Renderer head;
	public List<GameObject> hairs;
	public List<GameObject> helmets;
	public List<GameObject> weapons;

	protected SkinInfo skin;
	protected FaceInfo face;
	protected HairInfo hair;
	protected HelmetInfo helmet;
	protected WeaponInfo weapon;

	public void SetSkin(CustomizeData data){
		SetSkin(GuiManager.skins[data.skin],GuiManager.faces[data.face],GuiManager.hairs[data.hair],GuiManager.helmets[data.helmet],GuiManager.weapons[data.weapon]);
	}

	public void SetSkin(SkinInfo _skin, FaceInfo _face, HairInfo _hair, HelmetInfo _helmet, WeaponInfo _weapon){
		skin = _skin;
		face = _face;
		hair = _hair;
		helmet = _helmet;
		weapon = _weapon;
		Show();
	}

	protected void Show(){
		if(skin != null){
			body.material.mainTexture = skin.skin;
			body.material.color = skin.color;
		}
		if(face != null)
			head.material.mainTexture = face.skin;

		for(int i = 0; i < hairs.Count; i++)
			hairs[i].SetActive(hair != null && hair.index == i);
		for(int i = 0; i < helmets.Count; i++)
			helmets[i].SetActive(helmet != null && helmet.index == i);
		for(int i = 0; i < weapons.Count; i++)
			weapons[i].SetActive(weapon != null && weapon.index == i);
	}
}
