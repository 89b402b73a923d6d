/*
 * Gives subclasses one Destroying callback each time the component stops running, whether by
 * disable, destroy, quit or pause. The destroyed flag keeps disable, destroy and quit from calling
 * it twice: OnDisable followed by OnDestroy gives one call. Enabling or resuming clears the flag.
 */
using UnityEngine;

namespace Welrinor
{
	public class WelrinorDestroyBase : MonoBehaviour
	{
		bool destroyed;
		
		void Awake()
		{
			destroyed = false;
		}
		
		void OnEnable()
		{
			destroyed = false;
		}
		
		void OnDisable()
		{
			if(!destroyed)
			{
				destroyed = true;
				Destroying();
			}
		}
		
		void OnDestroy()
		{
			if(!destroyed)
			{
				destroyed = true;
				Destroying();
			}
		}
		
		void OnApplicationQuit()
		{
			if(!destroyed)
			{
				destroyed = true;
				Destroying();
			}
		}
		
		void OnApplicationPause(bool pauseStatus) 
		{
			if(pauseStatus)
			{
				// Unlike the other handlers, a pause calls Destroying without checking the flag.
				destroyed = true;
				Destroying();
			}
			else
			{
				destroyed = false;
			}
		}
		
		public virtual void Destroying(){}
	}
}
