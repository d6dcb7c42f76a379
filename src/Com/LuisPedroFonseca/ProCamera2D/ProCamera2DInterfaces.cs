using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Each interface names its priority property differently, so one add-on can implement several
	/// and hold a separate order for each.
	/// </summary>
	public interface IPreMover
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int PrMOrder { get; set; }

        /// <summary>
        /// Pre move each add-on
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        void PreMove(float deltaTime);
	}

	public interface IPostMover
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int PMOrder { get; set; }

        /// <summary>
        /// Post move each add-on
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        void PostMove(float deltaTime);
	}

	/// <summary>
	/// Returns the position to use in place of originalPosition.
	/// </summary>
	public interface IPositionOverrider
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int POOrder { get; set; }

        /// <summary>
        /// Override positions on Add-ons
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        /// <param name="originalPosition">Original position</param>
		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
	}

	/// <summary>
	/// Returns the movement delta to use in place of originalDelta.
	/// </summary>
	public interface IPositionDeltaChanger
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int PDCOrder { get; set; }

        /// <summary>
        /// Adjust delta positions for add-ons
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        /// <param name="originalDelta">Original delta</param>
        Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
	}

	/// <summary>
	/// Returns the camera size to use in place of originalSize.
	/// </summary>
	public interface ISizeOverrider
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int SOOrder { get; set; }

        /// <summary>
        /// Override size of camera
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        /// <param name="originalSize">Original size</param>
		float OverrideSize(float deltaTime, float originalSize);
	}

	/// <summary>
	/// Returns the size delta to use in place of originalDelta.
	/// </summary>
	public interface ISizeDeltaChanger
	{
        /// <summary>
        /// Priority Order
        /// </summary>
        int SDCOrder { get; set; }

        /// <summary>
        /// Adjust delta size of camera
        /// </summary>
        /// <param name="deltaTime">Delta time</param>
        /// <param name="originalDelta">Original delta</param>
        float AdjustSize(float deltaTime, float originalDelta);
	}
}
