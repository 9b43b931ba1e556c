/*
 * Runs the customization screen. Each category button fills the item slots from the matching
 * GuiManager list and raises OnChangeItemType. Buying or equipping changes the shared currentItem
 * and then reloads the category. SetUISkin refreshes the Buy and Equip buttons whenever the
 * category changes or ItemButton.OnChangeItem fires. SetUISkin, BuyAction and EquipAction all read
 * the static currentItem and currentItemType, so currentItem must be set, and its runtime type
 * must match currentItemType, before those buttons are used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizeManager : MonoBehaviour
{
    public enum itemTypes
    {
        skin, face, hair, helmet, weapon
    }

    public delegate void EventHandler();

    [Header("UI References")]
    public Button buttonSkin;
    public Button buttonFace;
    public Button buttonHair;
    public Button buttonHelmet;
    public Button buttonWeapon;
    public Button buttonBuy;
    public Text labelPrice;
    public Button buttonEquip;
    public Text labelEquip;
    public List<ItemButton> itemButtons;
    public List<Image> itemIcons;

    public static ItemInfo currentItem;
    public static itemTypes currentItemType;

    public static event EventHandler OnChangeItemType;

    static void NotifyChangeItemType()
    {
        if (OnChangeItemType != null)
            OnChangeItemType();
    }

    void Awake()
    {
        buttonSkin.onClick.AddListener(SetSkin);
        buttonFace.onClick.AddListener(SetFace);
        buttonHair.onClick.AddListener(SetHair);
        buttonHelmet.onClick.AddListener(SetHelmet);
        buttonWeapon.onClick.AddListener(SetWeapon);

        buttonBuy.onClick.AddListener(BuyAction);
        buttonEquip.onClick.AddListener(EquipAction);
    }

    void OnEnable()
    {
        // Subscribing before SetSkin lets its notification refresh Buy and Equip when the screen
        // opens, so currentItem must already be non-null here or SetUISkin throws.
        OnChangeItemType += SetUISkin;
        ItemButton.OnChangeItem += SetUISkin;
        SetSkin();
    }

    void OnDisable()
    {
        OnChangeItemType -= SetUISkin;
        ItemButton.OnChangeItem -= SetUISkin;
    }

    void SetUISkin()
    {
        // A locked item shows only Buy with its price and an unlocked one shows only Equip, whose
        // label switches between two translations depending on whether the item is selected.
        buttonBuy.gameObject.SetActive(!currentItem.unlock);
        buttonEquip.gameObject.SetActive(currentItem.unlock);

        labelPrice.text = currentItem.price.ToString();
        labelEquip.text = !currentItem.selected ? SentencesReader.instance.Translation(14) : SentencesReader.instance.Translation(15);
    }

    void SetSkin()
    {
        currentItemType = itemTypes.skin;
        // The slot count drives the loop, so itemButtons and each GuiManager list need at least
        // itemIcons.Count entries. Slot i always shows the i-th loaded item.
        for (int i = 0; i < itemIcons.Count; i++)
        {
            itemIcons[i].sprite = GuiManager.skins[i].icon;
            itemButtons[i].SetItem(GuiManager.skins[i]);
        }
        NotifyChangeItemType();
    }

    void SetFace()
    {
        currentItemType = itemTypes.face;
        for (int i = 0; i < itemIcons.Count; i++)
        {
            itemIcons[i].sprite = GuiManager.faces[i].icon;
            itemButtons[i].SetItem(GuiManager.faces[i]);
        }
        NotifyChangeItemType();
    }

    void SetHair()
    {
        currentItemType = itemTypes.hair;
        for (int i = 0; i < itemIcons.Count; i++)
        {
            itemIcons[i].sprite = GuiManager.hairs[i].icon;
            itemButtons[i].SetItem(GuiManager.hairs[i]);
        }
        NotifyChangeItemType();
    }

    void SetHelmet()
    {
        currentItemType = itemTypes.helmet;
        for (int i = 0; i < itemIcons.Count; i++)
        {
            itemIcons[i].sprite = GuiManager.helmets[i].icon;
            itemButtons[i].SetItem(GuiManager.helmets[i]);
        }
        NotifyChangeItemType();
    }

    void SetWeapon()
    {
        currentItemType = itemTypes.weapon;
        for (int i = 0; i < itemIcons.Count; i++)
        {
            itemIcons[i].sprite = GuiManager.weapons[i].icon;
            itemButtons[i].SetItem(GuiManager.weapons[i]);
        }
        NotifyChangeItemType();
    }

    int GetNumFromId(string id)
    {
        string digits = id[id.Length - 2] + "" + id[id.Length - 1];
        return System.Convert.ToInt32(digits);
    }

    void BuyAction()
    {
        // Buying an unlocked item does nothing, and a price above the balance opens the shop
        // instead: with 200 coins, a 300 item goes to the shop.
        if (currentItem.unlock)
            return;

        if (GuiManager.coins < currentItem.price)
        {
            PanelManager.ShowShop();
            return;
        }

        // The coins setter saves the new total and raises OnChangeCoins, so 750 coins minus a 300
        // price leaves 450.
        GuiManager.coins -= currentItem.price;
        currentItem.unlock = true;
        // A purchase equips the item at once, which also reloads the category and refreshes the
        // buttons.
        EquipAction();
        AnalyticsManager.instance.SendEvent("Customize Buy", currentItemType.ToString(), currentItem.itemId);
    }

    void EquipAction()
    {
        if (!currentItem.selected)
        {
            // The cast picks the item's own SelectItem and throws if currentItem's runtime type
            // does not match currentItemType.
            switch (currentItemType)
            {
                case itemTypes.face:
                    ((FaceInfo)currentItem).SelectItem();
                    break;
                case itemTypes.hair:
                    ((HairInfo)currentItem).SelectItem();
                    break;
                case itemTypes.helmet:
                    ((HelmetInfo)currentItem).SelectItem();
                    break;
                case itemTypes.skin:
                    ((SkinInfo)currentItem).SelectItem();
                    break;
                case itemTypes.weapon:
                    ((WeaponInfo)currentItem).SelectItem();
                    break;
            }
            AnalyticsManager.instance.SendEvent("Customize Equip", currentItemType.ToString(), currentItem.itemId);
        }
        else
        {
            // An equipped skin cannot be taken off, so Equip on it only reloads. Other equipped
            // types are unselected.
            if (currentItemType != itemTypes.skin)
            {
                currentItem.UnSelectItem();
                AnalyticsManager.instance.SendEvent("Customize Equip", currentItemType.ToString(), currentItem.itemId);
            }
        }

        // Reloading the category raises OnChangeItemType, which redraws Buy and Equip for the
        // changed item.
        SetCurrentType();
    }

    void SetCurrentType()
    {
        switch (currentItemType)
        {
            case itemTypes.face:
                SetFace();
                break;
            case itemTypes.hair:
                SetHair();
                break;
            case itemTypes.helmet:
                SetHelmet();
                break;
            case itemTypes.skin:
                SetSkin();
                break;
            case itemTypes.weapon:
                SetWeapon();
                break;
        }
    }
}
