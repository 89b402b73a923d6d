/// <summary>
/// The Host value for no host chosen, equal to NONE and DEFAULT.
/// </summary>
public static class MyHostState
{
	public const Host NotDefined = Host.NONE;
}
