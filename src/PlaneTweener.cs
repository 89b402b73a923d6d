/// <summary>
/// A panel's open and close tween (CanvasUI, SharePhotoUI), the same as TweenMe.
/// </summary>
public class PlaneTweener : TweenMe
{
}
