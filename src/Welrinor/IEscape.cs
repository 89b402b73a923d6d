namespace Welrinor
{
	/// <summary>
	/// Registered with WelrinorEscape: the last one added is told when the Escape (back) key is
	/// pressed.
	/// </summary>
	public interface IEscape
	{
		void Escaped();
	}
}
