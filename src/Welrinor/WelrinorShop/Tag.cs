namespace Welrinor.WelrinorShop
{
	/// <summary>
	/// The store's categories.
	/// </summary>
	public enum Tag
	{
		GOLD, DIAMOND, VEHICLE, HOST, THEME, MANA
	}
}
