using UnityEngine;

namespace Welrinor
{
	[ExecuteInEditMode]
	public class AndroidOnly : MonoBehaviour
	{
		#if UNITY_EDITOR
		void Awake()
		{
			UnityEditor.EditorApplication.delayCall += (() => {

				if(gameObject != null && this != null )
					gameObject.SetActive(false);

				return;
			});
		}
		#endif
	}
}
