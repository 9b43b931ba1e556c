/*
 * Defines a hair item asset. SelectItem raises a static event with its itemId, and every enabled
 * hair subscribes CheckSelectSkin to it. Each hair then saves selected as true only when the id
 * matches, so at most the matching hairs stay selected. The event is separate from the other item
 * kinds. Lookups scan GuiManager.hairs for the selected entry or an entry's position.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HairInfo", menuName = "Scriptables/HairInfo", order = 2)]
public class HairInfo : ItemInfo {
    /// <summary>
    /// Range keeps this inspector value between 0 and 8.
    /// </summary>
    [Range(0, 8)]
    public int index;

    public static event EventHandlerId OnSelectHair;
    public delegate void EventHandlerId(string _id);
    public static void NotifySelectItem(string _id) {
        if (OnSelectHair != null) {
            OnSelectHair(_id);
        }
    }

    void OnEnable() {
        OnSelectHair += CheckSelectSkin;
    }

    void OnDisable() {
        OnSelectHair -= CheckSelectSkin;
    }

    public void SelectItem() {
        NotifySelectItem(itemId);
    }

    public static HairInfo GetSelected() {
        HairInfo sel = null;
        // The first selected hair in list order wins if several report selected.
        foreach (HairInfo h in GuiManager.hairs) {
            if (h.selected) {
                sel = h;
                break;
            }
        }

        return sel;
    }

    public static int GetSelectedIndex() {
        var id = 0;
        var sel = GetSelected();

        // -1 when no hair is selected.
        if (sel == null) {return -1;}

        for (int i = 0; i < GuiManager.hairs.Count; i++) {
            if (sel.itemId == GuiManager.hairs[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }

    public int GetIndex () {
        var id = 0;

        // Duplicate ids resolve to the first match, and a missing id gives 0.
        for (int i = 0; i < GuiManager.hairs.Count; i++) {
            if (itemId == GuiManager.hairs[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
}
