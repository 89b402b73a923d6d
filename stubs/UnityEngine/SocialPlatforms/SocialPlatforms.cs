// Stand-in for Unity's UnityEngine.SocialPlatforms: src only names the namespace; these are its leaderboard scopes.
namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }
	public enum TimeScope { Today, Week, AllTime }
}
