using UnityEngine;

/// <summary>
/// The computer rival's look: custom, or a new random look when there is none.
/// </summary>
public class CpuSkinSetter : SkinSetterBase {

	public static CustomizeData custom;

	void OnEnable(){
		SetRandomSkin();
	}

	public void SetRandomSkin(){
		if(custom == null)
			custom = new CustomizeData();

		SetSkin(custom);
	}
}
