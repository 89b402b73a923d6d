/// <summary>
/// The screen side for HostCanvas; ShowAnim turns RANDOM into LEFT or RIGHT.
/// </summary>
public enum HostPosition
{
	LEFT,
	RIGHT,
	RANDOM,
}
