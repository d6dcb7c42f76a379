/*
 * Declares the option sets that inspector fields choose from, such as scaling, easing, follow
 * axes, transition effects, trigger shapes and update timing.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// None is listed first, so it is the default value of any field of this type.
	/// </summary>
	public enum AutoScaleMode
	{
		None, Floor, Ceil, Round
	}

	public enum ContentFitterMode
	{
		AspectRatio, FixedWidth, FixedHeight
	}

	public enum EaseType
	{
		EaseInOut, EaseOut, EaseIn, Linear
	}

	public enum FollowMode
	{
		BothAxis, HorizontalAxis, VerticalAxis
	}

	public enum MovementAxis
	{
		XY, XZ, YZ
	}	

	public enum TransitionFXDirection
	{		
		Horizontal, 
		Vertical
	}

	public enum TransitionFXSide
	{		
		Left, 
		Right, 
		Up, 
		Down
	}

	public enum TransitionsFXShaders
	{
        Fade, Circle, Shutters, Wipe, Blinds, Texture
	}

	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}

	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}

	public enum UpdateType
	{
		LateUpdate,
		FixedUpdate,
		ManualUpdate
	}
}
