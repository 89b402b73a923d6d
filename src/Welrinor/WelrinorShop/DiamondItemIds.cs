namespace Welrinor.WelrinorShop
{
	/// <summary>
	/// The items bought with diamonds.
	/// </summary>
	public enum DiamondItemIds
	{
		GOLD_100, GOLD_1000
	}
}
