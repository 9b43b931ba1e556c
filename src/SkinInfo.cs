/*
 * Defines a skin item asset with a texture and a color. SelectItem raises a static event carrying
 * its itemId, and each enabled skin compares that id with its own and saves the result as
 * selected. One call therefore selects the matching skin and deselects the others. The lookups
 * walk GuiManager.skins in order.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinInfo", menuName = "Scriptables/SkinInfo", order = 0)]
public class SkinInfo : ItemInfo {
    public Texture2D skin;
    public Color color;

    public static event EventHandlerId OnSelectSkin;
    public delegate void EventHandlerId(string _id);
    public static void NotifySelectItem(string _id) {
        if (OnSelectSkin != null) {
            OnSelectSkin(_id);
        }
    }

    void OnEnable() {
        // Subscribed only while enabled, so disabled skins keep their saved state during a
        // broadcast.
        OnSelectSkin += CheckSelectSkin;
    }

    void OnDisable() {
        OnSelectSkin -= CheckSelectSkin;
    }

    public void SelectItem() {
        NotifySelectItem(itemId);
    }

    public static SkinInfo GetSelected() {
        SkinInfo sel = null;
        foreach (SkinInfo s in GuiManager.skins) {
            if (s.selected) {
                sel = s;
                break;
            }
        }

        return sel;
    }

    public static int GetSelectedIndex() {
        var id = 0;
        var sel = GetSelected();

        // -1 when no skin reports selected.
        if (sel == null) {return -1;}

        for (int i = 0; i < GuiManager.skins.Count; i++) {
            if (sel.itemId == GuiManager.skins[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
    public int GetIndex () {
        var id = 0;

        // The first entry with this id gives the position, and a missing id returns 0.
        for (int i = 0; i < GuiManager.skins.Count; i++) {
            if (itemId == GuiManager.skins[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
}
