/*
 * Turns a clicked item button into static change notifications for character customization.
 * SetItem binds an ItemInfo and shows the outline when the item is selected. On click,
 * ButtonAction reads the item's index through the subtype that matches
 * CustomizeManager.currentItemType and raises that type's event. It then records the item as
 * current and raises OnChangeItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {

	public delegate void EventHandler();
	public delegate void EventHandlerInt(int n);

	public ItemInfo currentItem;
	
	Button button;
	Outline outline;

	public static event EventHandler OnChangeItem;
	/// <summary>
	/// Static events are shared by every button, and listeners receive the index returned by the
	/// item's GetIndex.
	/// </summary>
	public static event EventHandlerInt OnChangeFace,OnChangeHair,OnChangeHelmet,OnChangeSkin,OnChangeWeapon;

	public static void NotifyChangeItem(){
		// A static event with no subscribers is null, which is why each Notify method checks
		// first.
		if(OnChangeItem != null)OnChangeItem();
	}

	public static void NotifyChangeSkin(int index){
		if(OnChangeSkin != null)OnChangeSkin(index);
	}

	public static void NotifyChangeFace(int index){
		if(OnChangeFace != null)OnChangeFace(index);
	}

	public static void NotifyChangeHair(int index){
		if(OnChangeHair != null)OnChangeHair(index);
	}

	public static void NotifyChangeHelmet(int index){
		if(OnChangeHelmet != null)OnChangeHelmet(index);
	}

	public static void NotifyChangeWeapon(int index){
		if(OnChangeWeapon != null)OnChangeWeapon(index);
	}

	void Awake(){

		button = GetComponent<Button> ();
		button.onClick.AddListener (ButtonAction);

		outline = GetComponent<Outline> ();
	}

	public void SetItem(ItemInfo item){
		
		currentItem = item;
		if(item.selected){
			CustomizeManager.currentItem = currentItem;
		}

		// SetItem can run before Awake on an inactive object, so the Outline is fetched here if it
		// is still missing.
		if(outline == null){
			outline = GetComponent<Outline> ();
		}

		outline.enabled = item.selected;
	}
	
	public void ButtonAction(){
        

		var index = 0;
		// currentItem must be the subtype named by the current item type, or the cast throws; a
		// type with no case raises only OnChangeItem below.
		switch (CustomizeManager.currentItemType){

		case CustomizeManager.itemTypes.face:
			index = ((FaceInfo)currentItem).GetIndex ();
			NotifyChangeFace(index);
			break;

		case CustomizeManager.itemTypes.hair:
			index = ((HairInfo)currentItem).GetIndex ();
			NotifyChangeHair(index);
			break;

		case CustomizeManager.itemTypes.helmet:
			index = ((HelmetInfo)currentItem).GetIndex ();
			NotifyChangeHelmet(index);
			break;

		case CustomizeManager.itemTypes.skin:
			index = ((SkinInfo)currentItem).GetIndex ();
			NotifyChangeSkin(index);
			break;

		case CustomizeManager.itemTypes.weapon:
			index = ((WeaponInfo)currentItem).GetIndex ();
			NotifyChangeWeapon(index);
			break;
		}

		CustomizeManager.currentItem = currentItem;
		NotifyChangeItem();
	}
}
