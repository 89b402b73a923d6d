/*
 * Shows a rating of 0 to 3 stars. All three images are reset to black, then lit white in order
 * with each 0.5 seconds after the one before, or lit at once when not animated. Two stars spawn
 * effects with SpawnType ANY and three with ALL. ExecuteInEditMode makes the component also run in
 * the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[ExecuteInEditMode]
public class StarManager : MonoBehaviour
{
    public PrefabSpawner spawner;
    const float STAR_ANIM_TIME = 0.5f;

    public int numStar;
    public Image left, middle, right;

    public void Show(int stars, bool animate = true)
    {
        gameObject.SetActive(true);

        // The reset keeps stars lit by an earlier call from staying white.
        left.color = Color.black;
        middle.color = Color.black;
        right.color = Color.black;

        if (stars == 1)
        {
            AnimateStarColor(left, 0, animate);
        }
        else if (stars == 2)
        {
            AnimateStarColor(left, 0, animate);
            AnimateStarColor(middle, STAR_ANIM_TIME, animate);

            if (spawner != null)
            {
                spawner.spawnType = PrefabSpawner.SpawnType.ANY;
                spawner.Spawn();
            }
        }
        else if (stars == 3)
        {
            AnimateStarColor(left, 0, animate);
            AnimateStarColor(middle, STAR_ANIM_TIME, animate);
            // Each star lights after the one before it.
            AnimateStarColor(right, 2 * STAR_ANIM_TIME, animate);

            if (spawner != null)
            {
                spawner.spawnType = PrefabSpawner.SpawnType.ALL;
                spawner.Spawn();
            }
        }
        else if (stars != 0)
        {
            WelrinorLog.Error("Invalid number of stars to show: " + stars);
        }
    }

    void AnimateStarColor(Image img, float delay = 0, bool animate = true)
    {
        if (animate)
        {
            // Each star fades from black to white over 0.5 seconds, starting after its delay.
            LeanTween.value(gameObject, value => img.color = value, Color.black, Color.white, STAR_ANIM_TIME).setDelay(delay);
        }
        else
        {
            img.color = Color.white;
        }
    }
}
