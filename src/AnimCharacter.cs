/// <summary>
/// Picks the hero or the host in HostCanvas; anything but HERO means the host.
/// </summary>
public enum AnimCharacter
{
	HERO,
	HOST,
}
