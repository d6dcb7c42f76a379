/// <summary>
/// Declares an add-or-remove choice for camera targets, and a struct holding four corner points.
/// </summary>
public enum PC2DAddOrRemoveCameraTarget
{
    Add, Remove
}

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public struct RaycastOrigins
	{
		public UnityEngine.Vector3 TopRight;
		public UnityEngine.Vector3 TopLeft;
		public UnityEngine.Vector3 BottomRight;
		public UnityEngine.Vector3 BottomLeft;
	}
}
