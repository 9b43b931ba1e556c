/*
 * Base data asset for items that can be unlocked and selected. Both states are persisted through
 * SerializationManager under keys built from itemId, so two items with the same id share their
 * saved state.
 */
using UnityEngine;

public class ItemInfo : ScriptableObject {
    public string itemId, itemName, itemDescription;
    [Header("Item Setup")]
    public bool unlockedAtStart, selectedAtStart;
    public Sprite icon;
    public int price;
    [Range(1,3)]
    public int starAmount = 1;

    public bool unlock {
        set { SerializationManager.SaveFile(itemId + "_unlock", value); }
        get { return SerializationManager.ReadFileBool(itemId + "_unlock", unlockedAtStart); }
    }

    public bool selected {
        set {
            SerializationManager.SaveFile(itemId + "_selected", value);
            // Only a true assignment raises the shared change event, so deselections made by
            // CheckSelectSkin stay silent.
            if (value) {
                NotifyChangedItemSelected();
            }
        }
        // Before any save, an item counts as selected only if it is both unlocked and selected at
        // start.
        get { return SerializationManager.ReadFileBool(itemId + "_selected", unlockedAtStart && selectedAtStart); }
    }

    public void CheckSelectSkin (string id) {
        selected = id == itemId;
    }

    public void UnSelectItem () {
        selected = false;
    }

    // EVENT
    public static event EventHandler OnChangedItemSelected;
    public delegate void EventHandler();
    public static void NotifyChangedItemSelected() {
        if (OnChangedItemSelected != null) {
            OnChangedItemSelected();
        }
    }
}
