/// <summary>
/// The position tween of FlyingObjectScript; it moves the object like NGUI's TweenPosition.
/// </summary>
public class CustomTweenPosition : TweenPosition
{
}
