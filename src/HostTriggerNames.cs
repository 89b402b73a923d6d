/// <summary>
/// The names are the hero's and host's Animator triggers; None is the idle one.
/// </summary>
public enum HostTriggerNames
{
	None,
	Hello,
	Talk,
	GameOver,
}
