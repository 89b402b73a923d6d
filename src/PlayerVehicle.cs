/*
 * Shows this object only while the app's selected vehicle equals its assigned one, and drives its
 * animation through Animator triggers.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PlayerVehicle : MonoBehaviour
{

    Animator anim;
    public Vehicle vehicle;

    // Use this for initialization
    void Awake()
    {
        // RequireComponent ensures an Animator exists here for the Start and Stop triggers.
        anim = GetComponent<Animator>();
    }

    public bool Refresh()
    {
        var active = AppData.Instance.MyVehicle == vehicle;
        gameObject.SetActive(active);
        return active;
    }

    public void StartVehicle()
    {
        anim.SetTrigger("Start");
    }

    public void StopVehicle()
    {
        anim.SetTrigger("Stop");
    }
}
