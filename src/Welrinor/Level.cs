namespace Welrinor
{
	/// <summary>
	/// Scene indexes of the mini-games (as in Constants.Levels).
	/// </summary>
	public enum Level
	{
		MiniGame6 = 6,
		MiniGame7 = 7,
		MiniGame8 = 8
	}
}
