/// <summary>
/// The vehicles; DEFAULT equals NONE, so both mean no vehicle.
/// </summary>
public enum Vehicle
{
	NONE,
	AUTO,
	RED_SPORTS_CAR,
	BIKE,
	DEFAULT = NONE,
}
