/*
 * Declares an empty component type with no fields or behaviour.
 */
using UnityEngine;
using Welrinor;

public class WelcomeCanvas : MonoBehaviour
{

}
