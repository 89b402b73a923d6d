/*
 * Each time the object is enabled, turns its Animator and legacy Animation, whichever exist, on or
 * off to match the user's animation setting.
 */
using UnityEngine;
using Welrinor;

public class CheckAnimSetting : MonoBehaviour
{
    Animator anim;
    Animation legacyAnim;

    void Awake()
    {
        this.anim = this.GetComponent<Animator>();
        this.legacyAnim = this.GetComponent<Animation>();
    }

    void OnEnable()
    {
        if (this.anim != null)
        {
            this.anim.enabled = WelrinorSetting.Instance.userSetting.animationOn;
        }
        if (this.legacyAnim != null)
        {
            this.legacyAnim.enabled = WelrinorSetting.Instance.userSetting.animationOn;
        }
    }
}
