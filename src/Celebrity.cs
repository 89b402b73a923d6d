/// <summary>
/// The stars. Balloon.BalloonType lines up with this order by int and AppData stores the ints, so the
/// order must stay. DEFAULT means "not chosen", like NONE.
/// </summary>
public enum Celebrity
{
	NONE,
	AAMIR,
	SALMAN,
	SHAHRUKH,
	DEFAULT = NONE,
}
