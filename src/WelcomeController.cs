/*
 * Runs the welcome tour: a fireworks intro, a mana reward, a host choice, then repeated prompts
 * pointing at the heading's home button before handing off to the home screen. Start picks one of
 * three entry paths; RunTeamSelection chains into ShowHostSelection, which shows the host buttons
 * and leaves HostSelected to be called from the UI. Spoken lines go through Speak and most pauses
 * through Wait, which restores normal time scale after each pause. Exit fills any unset choices
 * with defaults and returns home; SkipClicked stops every running coroutine first.
 */
using UnityEngine;
using System.Collections;
using Welrinor;

public class WelcomeController : MonoBehaviour
{
    public GameObject textParent;
    public GameObject hostPickButtons;

    public Animator anim;

    void Awake()
    {
        // Host buttons stay hidden until ShowHostSelection finishes its line.
        hostPickButtons.SetActive(false);
        ParticleEffects.Instance.Close();
    }

    void Start()
    {
        HeadingCanvas.Instance.Interactable(false);
        // Subscribes to the static skip event; Skipped then speeds the tour up.
        SkipButton.Skipped += Skipped;

        // DEV builds go straight to Exit with default choices, and no tour starts.
        if (AppConfig.DEV)
        {
            Exit();
        }
        // Jumps to host selection only when a celebrity is already chosen. The flag is cleared
        // below on every path, so it applies to one entry only.
        else if (AppData.Instance.TransitionWelcomeJumpToHost && AppData.Instance.MyCelebrity != Celebrity.NONE)
        {
            StartCoroutine(ShowHostSelection());
        }
        else
        {
            StartCoroutine(RunTeamSelection());
        }

        AppData.Instance.TransitionWelcomeJumpToHost = false;
    }

    void Exit()
    {
        // Each choice is defaulted only while still NONE, so choices made during the tour are
        // kept.
        if (AppData.Instance.MyCelebrity == Celebrity.NONE)
        {
            AppData.Instance.SetMyCelebrity(Celebrity.SHAHRUKH);
        }
        if (AppData.Instance.MyHost == Host.NONE)
        {
            AppData.Instance.SetMyHost(Host.KAREENA);
        }
        if (AppData.Instance.MyVehicle == Vehicle.NONE)
        {
            AppData.Instance.SetMyVehicle(Vehicle.RED_SPORTS_CAR);
        }
        if (AppData.Instance.MyTheme == Theme.NONE)
        {
            AppData.Instance.SetMyTheme(Theme.RED_SWEET);
        }
        // Restores normal speed in case a skip sped the tour up.
        ResetTime();
        HeadingCanvas.Instance.Show(false);
        HeadingCanvas.Instance.Interactable(true);
        HostCanvas.Instance.Hide();
        HeadingCanvas.Instance.HomeButtonClicked();
    }

    void OnDestroy()
    {
        // Hides the home help only while the heading canvas still has an instance.
        if (HeadingCanvas.HasInstance)
        {
            HeadingCanvas.Instance.home.HideHelp();
        }
    }

    IEnumerator RunTeamSelection()
    {
        ParticleEffects.Instance.ShowFirework();
        yield return new WaitForSeconds(1);

        textParent.SetActive(true);
        anim.enabled = true;
        // Together the two waits give the animated text 5.5 seconds at normal speed before the
        // hero appears.
        yield return StartCoroutine(Wait(1.5f));

        yield return StartCoroutine(Wait(4));
        HostCanvas.Instance.ShowAnim(HostTriggerNames.Hello, HostPosition.LEFT, AnimCharacter.HERO);
        textParent.SetActive(false);
        yield return StartCoroutine(Wait(2));
        HostCanvas.Instance.Stop();

        yield return StartCoroutine(Wait(1));
        HeadingCanvas.Instance.Show(false);
        HeadingCanvas.Instance.Interactable(false);

        yield return StartCoroutine(Speak(AnimCharacter.HERO, "Good job, You are getting famous !!! Look up"));
        HeadingCanvas.Instance.mana.ShowHelp(false);

        yield return new WaitForSeconds(1);
        // At level 1 the mana bar is filled to the top: with MaxManaLevel 100 and Mana 30, Add
        // receives 70; the extra 3 seconds lets the player watch it.
        if (ManaManager.Instance.Level == 1)
        {
            ManaManager.Instance.Add(ManaManager.Instance.MaxManaLevel - ManaManager.Instance.Mana);
            yield return new WaitForSeconds(3);
        }
        HeadingCanvas.Instance.mana.HideHelp();

        yield return StartCoroutine(Speak(AnimCharacter.HERO, "Well done, I am sure that you will get more and more famous !!!"));

        HeadingCanvas.Instance.Hide(false, false);


        yield return StartCoroutine(Speak(AnimCharacter.HERO, "You are my true fan."));
        ParticleEffects.Instance.Close();

        // Not yielded, so this coroutine ends while host selection runs on its own.
        StartCoroutine(ShowHostSelection());
    }

    IEnumerator ShowHostSelection()
    {
        yield return new WaitForSeconds(0.2f);
        // With waitForRead false the buttons appear as soon as typing ends.
        yield return StartCoroutine(Speak(AnimCharacter.HERO, "Meet my friends - Deepu, Beboo and BabyDoll. Whom do you like?", HostPosition.LEFT, false));
        hostPickButtons.SetActive(true);
    }

    public void SkipClicked()
    {
        // Stops the tour together with any nested waits or speeches before jumping to the end
        // state.
        StopAllCoroutines();
        Exit();
    }

    public void HostSelected(Host host)
    {
        StartCoroutine(HostSelectedCor(host));
    }

    IEnumerator HostSelectedCor(Host host)
    {
        ResetTime();
        // The chosen host is unlocked and made current before any animation, so a later skip keeps
        // the choice.
        InventoryManager.Instance.UnlockHost(host);
        AppData.Instance.SetMyHost(host);
        if (AppData.Instance.MyVehicle == Vehicle.NONE)
        {
            AppData.Instance.SetMyVehicle(Vehicle.RED_SPORTS_CAR);
        }
        
        hostPickButtons.SetActive(false);

        HostCanvas.Instance.ShowAnim(HostTriggerNames.Hello, HostPosition.RIGHT, AnimCharacter.HOST);
        yield return StartCoroutine(Wait(2));

        yield return StartCoroutine(Speak(AnimCharacter.HERO, "She will take good care of you. We'll meet again. Good luck !!!"));
        HostCanvas.Instance.Hide(AnimCharacter.HERO);
        yield return StartCoroutine(Wait(1));

        yield return StartCoroutine(Speak(AnimCharacter.HOST, "You are so charming, I like you !!!", HostPosition.RIGHT));
        ParticleEffects.Instance.ShowHeart();
        yield return StartCoroutine(Wait(2));
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "I'll show you around, please follow me.", HostPosition.RIGHT));

        HeadingCanvas.Instance.Show(false);
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "Bollywood is your new home. Let's explore Bollywood.", HostPosition.RIGHT));
        HeadingCanvas.Instance.Interactable(true);
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "Anytime you want to go to Bollywood, tap vehicle button on top right.", HostPosition.RIGHT));
        HeadingCanvas.Instance.home.ShowHelp(true);
        yield return StartCoroutine(Wait(5));

        // The prompt repeats three times with plain WaitForSeconds pauses, which leave time scale
        // unchanged, and then Exit runs whether or not the player tapped.
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "Tap car button on top right.", HostPosition.RIGHT));
        yield return new WaitForSeconds(5);
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "Tap car button now.", HostPosition.RIGHT));
        yield return new WaitForSeconds(5);
        yield return StartCoroutine(Speak(AnimCharacter.HOST, "Tap car button on top right now.", HostPosition.RIGHT));
        yield return new WaitForSeconds(10);
        Exit();
    }

    IEnumerator Speak(AnimCharacter character, string text, HostPosition pos = HostPosition.LEFT, bool waitForRead = true)
    {
        HostCanvas.Instance.ShowAnim(HostTriggerNames.Talk, pos, character);

        // Durations scale with text length: a 40-character line types for 40 × TYPE_SPEED seconds
        // and stays for 40 × READ_SPEED more; TestDialog replaces both with short fixed times.
        float typeTime = AppConfig.Dialog.TYPE_SPEED * text.Length;
        float readTime = AppConfig.Dialog.READ_SPEED * text.Length;
        if (AppData.Instance.TestDialog)
        {
            typeTime = 0.2f;
            readTime = 0.5f;
        }
        // HostCanvas receives typeTime so its typing matches the wait below; Stop ends the talk
        // animation when typing ends.
        HostCanvas.Instance.Talk(text, pos, character, typeTime);
        yield return StartCoroutine(Wait(typeTime));

        HostCanvas.Instance.Stop();
        if (waitForRead)
        {
            yield return StartCoroutine(Wait(readTime));
        }
    }

    public void Skipped()
    {
        // WaitForSeconds runs on scaled time, so pauses pass five times faster until the next Wait
        // restores scale 1.
        Time.timeScale = 5f;
    }

    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        // Because of this reset, a skip speeds up only the pause already running when it fires.
        ResetTime();
    }

    void ResetTime()
    {
        Time.timeScale = 1;
    }
}
