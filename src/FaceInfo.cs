/*
 * Defines a face item asset. Selecting a face is exclusive among faces: SelectItem raises a static
 * event with its itemId, and every enabled face saves itself as selected only if that id is its
 * own. Faces use their own event, so picking a face leaves hairs, helmets, weapons and skins
 * untouched. The static lookups scan GuiManager.faces.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FaceInfo", menuName = "Scriptables/FaceInfo", order = 1)]
public class FaceInfo : ItemInfo {
    public Texture2D skin;

    public static event EventHandlerId OnSelectFace;
    public delegate void EventHandlerId(string _id);
    public static void NotifySelectItem(string _id) {
        if (OnSelectFace != null) {
            OnSelectFace(_id);
        }
    }

    void OnEnable() {
        // Handlers run in the order they subscribed, so the matching face may raise
        // OnChangedItemSelected before later faces have saved false.
        OnSelectFace += CheckSelectSkin;
    }

    void OnDisable() {
        OnSelectFace -= CheckSelectSkin;
    }

    public void SelectItem() {
        NotifySelectItem(itemId);
    }

    public static FaceInfo GetSelected() {
        FaceInfo sel = null;
        foreach (FaceInfo f in GuiManager.faces) {
            if (f.selected) {
                sel = f;
                break;
            }
        }

        return sel;
    }

    public static int GetSelectedIndex() {
        var id = 0;
        var sel = GetSelected();

        // -1 means no listed face reports selected. Otherwise the result is the position of the
        // first entry sharing that id.
        if (sel == null) {return -1;}

        for (int i = 0; i < GuiManager.faces.Count; i++) {
            if (sel.itemId == GuiManager.faces[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
    public int GetIndex () {
        var id = 0;

        // If no entry shares this face's id, the result stays 0.
        for (int i = 0; i < GuiManager.faces.Count; i++) {
            if (itemId == GuiManager.faces[i].itemId) {
                id = i;
                break;
            }
        }

        return id;
    }
}
