/// <summary>
/// The two kinds of currency, gold and diamond.
/// </summary>
public enum Currency
{
	GOLD,
	DIAMOND,
}
