/*
 * A floating balloon: Initialize picks a weighted random type and sets its image, Start gives an
 * upward impulse, and FixedUpdate adds an upward push, a random sideways push and a spin at most
 * once per second while BalloonGameController reports the game active. Reaching the top wall
 * reports the balloon to the controller and bursts it, and Burst freezes its physics, disables its
 * collider and shrinks it before optional destruction.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class Balloon : MonoBehaviour
{
    
    const float DELTA_TIME = 1f;
    const float BURST_SIZE = 0.25f;
    public enum BalloonType
    {
        NONE, AAMIR, SALMAN, SHAHRUKH, GOLD, BOMB
    }

    float nextTime;
    float speedY = 0.37f;
    float speedX = 0.44f;
    float torqueSpeed = 0.05f;
    
    public BalloonType myType;
    bool isBursting;
    public Image balloonImage;
    //READ FROM DOWNLOADER
    public Sprite none;
    public Sprite gold;
    public Sprite bomb;

    // Use this for initialization
    void Start()
    {
        rigidbody2D.AddForce((3f * speedY) * Vector2.up, ForceMode2D.Impulse);
    }

    void FixedUpdate()
    {
        if (Time.time > nextTime &&
            BalloonGameController.Instance.isGameActive &&
            !isBursting)
        {
            nextTime = Time.time + DELTA_TIME;

            rigidbody2D.AddForce(speedY * Vector2.up, ForceMode2D.Impulse);
            rigidbody2D.AddForce(speedX * WelrinorRandom.pickRandom(Vector2.right, -Vector2.right), ForceMode2D.Impulse);
            rigidbody2D.AddTorque(torqueSpeed, ForceMode2D.Impulse);
        }
    }

    public void Initialize()
    {
        // Of the 13 entries, each hero type fills 3, NONE 2, GOLD and BOMB 1 each, so the repeats
        // set the relative odds.
        this.myType = WelrinorRandom.pickRandom(new BalloonType[]{
            BalloonType.NONE, BalloonType.NONE,
            BalloonType.AAMIR, BalloonType.AAMIR, BalloonType.AAMIR,
            BalloonType.SALMAN, BalloonType.SALMAN, BalloonType.SALMAN,
            BalloonType.SHAHRUKH, BalloonType.SHAHRUKH, BalloonType.SHAHRUKH,
            BalloonType.GOLD,
            BalloonType.BOMB
        });

        balloonImage.overrideSprite = GetBalloonSprite();
    }

    public void HitTopWall()
    {
        BalloonGameController.Instance.ReachedUpperWall(this);
        speedX = 0;
        speedY = 0;
        Burst();
    }

    public void Burst(bool destroy = true)
    {
        // Unity's overloaded equality makes this false once the object is destroyed, so a late
        // call does nothing.
        if (this != null && this.gameObject != null)
        {
            // The flag stops FixedUpdate from pushing the balloon while it shrinks, and the
            // disabled collider keeps it from being hit again.
            isBursting = true;
            rigidbody2D.velocity = Vector2.zero;
            rigidbody2D.angularVelocity = 0;
            GetComponent<CircleCollider2D>().enabled = false;
            // Shrinks to a quarter of its size over 0.3 seconds; with destroy false the shrunken
            // balloon stays in the scene.
            LeanTween.scale(this.gameObject, new Vector3(BURST_SIZE, BURST_SIZE, BURST_SIZE), 0.3f).setOnComplete(() =>
            {
                if (destroy)
                    Destroy(this.gameObject);
            });
        }
    }

    Sprite GetBalloonSprite()
    {
        switch (myType)
        {
            // A null override makes the Image show its own sprite, so NONE balloons keep their
            // base look; the none field is reached only by values outside the enum.
            case BalloonType.NONE:
                return null;
            case BalloonType.AAMIR:
                return AppData.Instance.GetHeroSprite(Celebrity.AAMIR, AppData.HeroSpriteType.BALLOON);
            case BalloonType.SALMAN:
                return AppData.Instance.GetHeroSprite(Celebrity.SALMAN, AppData.HeroSpriteType.BALLOON);
            case BalloonType.SHAHRUKH:
                return AppData.Instance.GetHeroSprite(Celebrity.SHAHRUKH, AppData.HeroSpriteType.BALLOON);
            case BalloonType.GOLD:
                return gold;
            case BalloonType.BOMB:
                return bomb;
            default:
                return none;
        }
    }
}
