/// <summary>
/// Named constants for the NONE members of Celebrity and Host.
/// </summary>
public static class WelrinorEnumContainer
{
	public const Celebrity NO_CELEBRITY = Celebrity.NONE;
	public const Host NO_HOST = Host.NONE;
}
