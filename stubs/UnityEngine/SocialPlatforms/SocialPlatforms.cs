// Stand-in for Unity's UnityEngine.SocialPlatforms: src only names the namespace.
namespace UnityEngine.SocialPlatforms { }
