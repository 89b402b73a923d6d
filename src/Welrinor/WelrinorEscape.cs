/*
 * Routes the Escape key to the most recently added IEscape handler, treating the list as a stack.
 * A realtime debounce of 0.6 seconds keeps a held key from firing every frame. It is re-armed on
 * enable, on each pause change and on each accepted press.
 */
namespace Welrinor {
    using System.Collections.Generic;
    using UnityEngine;

    public class WelrinorEscape : WelrinorSingleton<WelrinorEscape>
    {
        const int DEFAULT_CAPACITY = 10;
        const float MAX_DISABLE_TIME = 10;
        const float minEscapeGap = 0.6f;

        volatile private float blockTillTime;


        List<IEscape> escapeList = new List<IEscape>(WelrinorEscape.DEFAULT_CAPACITY);
        bool isEnabled = true;

        public void Add(IEscape obj)
        {
            escapeList.Add(obj);
        }

        public void Remove(IEscape obj)
        {
            escapeList.Remove(obj);
        }

        public void Disable()
        {
            isEnabled = false;
            // Disable lasts at most ten seconds, because Enable is invoked automatically unless it
            // is called earlier.
            Invoke("Enable", MAX_DISABLE_TIME);
        }
        public void Enable()
        {
            CancelInvoke("Enable");
            isEnabled = true;
			// Re-arming the debounce stops a key held while disabled from firing at once.
			RegisterEscape();
        }

        void Update()
        {
            if (!isEnabled)
            {
                return;
            }
            if (escapeList.Count > 0 && IsEscape())
            {
                escapeList[escapeList.Count - 1].Escaped();
            }
        }

		void OnEnable(){
			RegisterEscape();
		}
		void OnApplicationPause(bool value){
			RegisterEscape();
		}
		
        public bool IsEscape()
        {
            // GetKey is true on every frame the key is down, so the blockTillTime window is what
            // limits a held key to one call per 0.6 seconds.
            if (Input.GetKey(KeyCode.Escape) && Time.realtimeSinceStartup > blockTillTime)
            {
				RegisterEscape();
                
                return true;
            }
            return false;
        }

		public void RegisterEscape(){
			blockTillTime = Time.realtimeSinceStartup + minEscapeGap;
		}
    }
}
