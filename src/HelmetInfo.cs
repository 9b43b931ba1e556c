/*
 * Defines a helmet item asset. SelectItem broadcasts its itemId through a static event that each
 * enabled helmet subscribes to while enabled. Every helmet then sets selected to whether the id is
 * its own, which deselects the rest of the group. GetSelected, GetSelectedIndex and GetIndex
 * search GuiManager.helmets in list order.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HelmetInfo", menuName = "Scriptables/HelmetInfo", order = 3)]
public class HelmetInfo : ItemInfo {
    /// <summary>
    /// Range keeps this inspector value between 0 and 8.
    /// </summary>
    [Range(0, 8)]
    public int index;

    public static event EventHandlerId OnSelectHelmet;
    public delegate void EventHandlerId(string _id);
    public static void NotifySelectItem(string _id) {
        if (OnSelectHelmet != null) {
            OnSelectHelmet(_id);
        }
    }

    void OnEnable() {
        // Helmets that are not enabled miss the broadcast and keep their saved selection.
        OnSelectHelmet += CheckSelectSkin;
    }

    void OnDisable() {
        OnSelectHelmet -= CheckSelectSkin;
    }

    public void SelectItem() {
        NotifySelectItem(itemId);
    }

    public static HelmetInfo GetSelected() {
        HelmetInfo sel = null;
        foreach (HelmetInfo h in GuiManager.helmets) {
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

        // Returns -1 when no helmet reports selected, before the position search runs.
        if (sel == null) {return -1;}

        for (int i = 0; i < GuiManager.helmets.Count; i++) {
            if (sel.itemId == GuiManager.helmets[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }

    public int GetIndex () {
        var id = 0;

        // Linear search by id: the first match wins, and no match leaves 0.
        for (int i = 0; i < GuiManager.helmets.Count; i++) {
            if (itemId == GuiManager.helmets[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
}
