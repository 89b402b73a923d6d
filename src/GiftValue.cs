/// <summary>
/// The value a gift carries: GOLD, DIAMOND or AUTO.
/// </summary>
public enum GiftValue
{
	GOLD,
	DIAMOND,
	AUTO,
}
