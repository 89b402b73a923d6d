/// <summary>
/// The themes; DEFAULT equals NONE, so both mean no theme.
/// </summary>
public enum Theme
{
	NONE,
	RED_SWEET,
	GREEN_LEAVES,
	DEFAULT = NONE,
}
