/*
 * Start touches AppData.Instance and then logs LevelMana.GetNum for indices 0 to 139 as one
 * comma-separated line. The currency methods reschedule themselves by name through Invoke. AddGold
 * and SubGold alternate every five seconds, adding 1000 gold and taking 300, so renaming any of
 * them breaks the chain.
 */
using UnityEngine;
using Welrinor;
using Parse;

public class Dummy4 : MonoBehaviour 
{
    private void AddGold()
    {
        GoldManager.Instance.Add(1000);
        Invoke("SubGold", 5f);
    }
    private void SubGold()
    {
        Invoke("AddGold", 5f);
        GoldManager.Instance.Subtract(300);
    }
    private void AddDiamond()
    {
        DiamondManager.Instance.Add(25);
        Invoke("AddDiamond", 5f);
    }
    private void AddMana()
    {
        Debug.Log("Adding mana now");
        ManaManager.Instance.Add(6);
        Invoke("AddMana", 5f);
    }
    private void AddMana2()
    {
        ManaManager.Instance.Add(14);
        Invoke("AddMana2", 2f);
    }

    void Start () 
    {
        AppData.Instance.ToString();

        Print();
	}
    void Print()
    {
        string st = string.Empty;
        for (int i = 0; i < 140; i++)
        {
            st += LevelMana.GetNum(i) + " , ";
        }
        Debug.LogWarning("levelmana= " + st);
    }
}
