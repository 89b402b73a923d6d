/*
 * Login-provider entry that, when it wakes, fetches its required toggle component and switches it
 * on.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// RequireComponent ensures the GetComponent call in Awake finds a toggle.
/// </summary>
[RequireComponent(typeof(WelrinorToggle))]
public class LoginItemUI : MonoBehaviour
{
  public enum LoginType
  {
    Google,
    Facebook,
    Twitter
  }
  public LoginType loginType;
  WelrinorToggle welrinorToggle;
  void Awake()
  {
    welrinorToggle = GetComponent<WelrinorToggle>();
    welrinorToggle.SetToggle(true);
  }

  public void ButtonClicked()
  {
  }
}
