/*
 * Decides whether a three card find round is won. It scales a base 50% chance by factors for app
 * session count, stake, training state and the running balance of wins against losses. The result
 * is clamped to 33–66%, a weighted coin is rolled, and the outcome is counted for later calls.
 */
using UnityEngine;
using Welrinor;

public class ThreeCardFindController : WelrinorSingleton<ThreeCardFindController>
{
	private const float CHANCE = 50f;
    private const float MIN_CHANCE = 33f;
    private const float MAX_CHANCE = 66f;
    private const float SESSION_ADDITIVE = 0.03f;
	private int wins;
	private int lose;

	public bool GetResult(float stake)
	{
    	float sessionFactor = 1f;
    	if(LocalAnalytics.Instance.GetAppSessionCount() < 2)
    	{
    		sessionFactor *= 1.2f;
    	}
    	else if(LocalAnalytics.Instance.GetAppSessionCount() < 10)
    	{
    		sessionFactor *= 1f;
    	}
    	else if(LocalAnalytics.Instance.GetAppSessionCount() < 25)
    	{
    		sessionFactor *= 0.85f;
    	}
    	else
    	{
    		sessionFactor *= 0.7f;
    	}

		float stakeFactor = 1f;
		if(stake < 10)
		{
			stakeFactor *= 1.2f;
		}
		else if(stake < 20)
		{
			stakeFactor *= 1.1f;
		}
		else if(stake < 50)
		{
			stakeFactor = 1f;
		}
		else if(stake < 80)
		{
			stakeFactor = 0.85f;
		}
		else
		{
			stakeFactor = 0.75f;
		}

        float trainingFactor = 1f;
        if(!HelpScreenConfig.Instance.UserTraining.ThreeCardFind || !HelpScreenConfig.Instance.UserTraining.Bedroom)
        {
            trainingFactor = 1.15f;
        }
        
		// Each net win lowers the chance by 3% and each net loss raises it. For example, 5 wins
		// and 2 losses give 1 - 0.03 * 3 = 0.91.
		float balanceFactor = 1f - SESSION_ADDITIVE * (wins - lose);

		// Example with 5 sessions (1.0), stake 5 (1.2), training done (1.0) and an even balance:
		// 1.2 * 50 = 60. With 30 sessions (0.7) and stake 90 (0.75): 26.25, clamped up to 33.
		float chance = Mathf.Clamp(sessionFactor * stakeFactor * trainingFactor * balanceFactor * CHANCE, MIN_CHANCE, MAX_CHANCE);
		var result = WelrinorRandom.getRandomWeightageBool(chance);
		if(result)
			++wins;
		else
			++lose;
		return result;
	}
}
