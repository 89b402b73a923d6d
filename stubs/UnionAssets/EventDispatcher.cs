// Stand-in for UnionAssets.FLE's EventDispatcher: the MonoBehaviour base that WelrinorSPFacebook derives from; src dispatches no events through it.
using UnityEngine;

namespace UnionAssets.FLE
{
	public class EventDispatcher : MonoBehaviour { }
}
