/*
 * Scene-wide singleton that toggles two particle effect objects, a firework and hearts, by
 * activating or deactivating them. Both start hidden, and Close hides them again.
 */
using UnityEngine;
using Welrinor;

public class ParticleEffects : WelrinorSingletonSafe<ParticleEffects>
{
    public GameObject firework;
    public GameObject hearts;

    void Awake()
    {
        base.Awake();
        // Hides both effects at startup so neither plays until a Show method is called.
        Close();
    }

    public void ShowFirework()
    {
        firework.SetActive(true);
    }

    public void ShowHeart()
    {
        hearts.SetActive(true);
    }

    public void ShowAll()
    {
        ShowFirework();
        ShowHeart();
    }

    public void ShowRandom()
    {
        // A random bool picks exactly one of the two effects.
        if(WelrinorRandom.getRandomBool())
            ShowFirework();
        else
            ShowHeart();
    }

    public void Close()
    {
        firework.SetActive(false);
        hearts.SetActive(false);
    }
}
