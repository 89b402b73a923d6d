/*
 * A shop button that trades a fixed number of diamonds for gold: a click adds gold only when the
 * diamond subtraction succeeds, and otherwise opens the add-diamonds dialog.
 */
using UnityEngine;
using UnityEngine.UI;
public class GoldFromDiamondItem : WelrinorButtonInteractable
{
    public Text goldTitle;
    public Text price;
    public int gold;
    public int diamond;


    void OnEnable()
    {
        base.OnEnable();
        // Labels refresh each time the item is enabled, so changes to gold or diamond show on the
        // next enable.
        goldTitle.text = " x " + gold;
        price.text = Welrinor.WelrinorStringLib.getNumberString(diamond, true);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if(DiamondManager.Instance.Subtract(diamond))
        {
            GoldManager.Instance.Add(gold);
        }
        else
        {
            BuyDialog.Instance.AddDiamondDialog();
        }
    }

}
