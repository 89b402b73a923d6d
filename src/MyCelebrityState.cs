/// <summary>
/// The Celebrity value for no star chosen, equal to NONE and DEFAULT.
/// </summary>
public static class MyCelebrityState
{
	public const Celebrity NotDefined = Celebrity.NONE;
}
