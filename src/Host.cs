/// <summary>
/// The hosts; AppData stores the ints. DEFAULT means "not chosen", like NONE.
/// </summary>
public enum Host
{
	NONE,
	DEEPIKA,
	KAREENA,
	KATRINA,
	SUNNY,
	DEFAULT = NONE,
}
