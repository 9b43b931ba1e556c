/*
 * Defines a weapon item asset. SelectItem raises a static weapon-only event with its itemId, and
 * every enabled weapon answers by saving selected as true or false depending on whether the id
 * matches. Only the weapon group changes. GetSelected returns the first selected weapon in
 * GuiManager.weapons, and the index methods give positions in that list.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponInfo", menuName = "Scriptables/WeaponInfo", order = 4)]
public class WeaponInfo : ItemInfo {
    /// <summary>
    /// Range keeps this inspector value between 0 and 8.
    /// </summary>
    [Range(0, 8)]
    public int index;

    public static event EventHandlerId OnSelectWeapon;
    public delegate void EventHandlerId(string _id);
    public static void NotifySelectItem(string _id) {
        if (OnSelectWeapon != null) {
            OnSelectWeapon(_id);
        }
    }

    void OnEnable() {
        // Handlers run in subscription order, so the change event may fire before later weapons
        // have saved false.
        OnSelectWeapon += CheckSelectSkin;
    }

    void OnDisable() {
        OnSelectWeapon -= CheckSelectSkin;
    }

    public void SelectItem() {
        NotifySelectItem(itemId);
    }

    public static WeaponInfo GetSelected() {
        WeaponInfo sel = null;
        foreach (WeaponInfo w in GuiManager.weapons) {
            if (w.selected) {
                sel = w;
                break;
            }
        }

        return sel;
    }

    public static int GetSelectedIndex() {
        var id = 0;
        var sel = GetSelected();

        // -1 when nothing is selected.
        if (sel == null) {return -1;}

        for (int i = 0; i < GuiManager.weapons.Count; i++) {
            if (sel.itemId == GuiManager.weapons[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }

    public int GetIndex () {
        var id = 0;

        // Duplicate ids resolve to the first match, and a missing id gives 0.
        for (int i = 0; i < GuiManager.weapons.Count; i++) {
            if (itemId == GuiManager.weapons[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
}
