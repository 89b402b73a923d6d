/*
 * Declares no members, so ExecuteInEditMode leaves it nothing to run in the editor.
 */
using UnityEngine;
using Welrinor;

[ExecuteInEditMode]
public class DummyThemeButton : MonoBehaviour 
{
}
