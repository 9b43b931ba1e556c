/*
 * Shows the player's coin total in this Text and, when the total rises, first shows the gain in
 * extraCoins and then updates the total half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
{
    public Text extraCoins;
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        Set();
        GuiManager.OnChangeCoins += SetValue;
    }

    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }

    void SetValue()
    {
        // The text still holds the old total, so the difference is the gain: shown 750 with 850
        // coins gives "+ 100". A drop or no change updates at once.
        int shown = System.Convert.ToInt32(myText.text);
        if (GuiManager.coins > shown)
        {
            extraCoins.text = "+ " + (GuiManager.coins - shown);
            extraCoins.gameObject.SetActive(true);
            Invoke("Set", 0.5f);
        }
        else
        {
            Set();
        }
    }

    void Set()
    {
        myText.text = GuiManager.coins.ToString();
    }
}
