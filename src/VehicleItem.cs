/*
 * Holds a Vehicle reference on its GameObject for other components to read.
 */
using UnityEngine;

public class VehicleItem : MonoBehaviour 
{
    public Vehicle vehicle;
}
