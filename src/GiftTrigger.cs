/// <summary>
/// The names are the gift Animator's triggers.
/// </summary>
public enum GiftTrigger
{
	Start,
	Stop,
}
