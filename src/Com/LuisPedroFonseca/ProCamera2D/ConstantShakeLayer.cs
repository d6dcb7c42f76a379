/*
 * Serializable settings for one shake layer: a two-value frequency and horizontal, vertical and
 * depth amplitudes.
 */
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	[Serializable]
	public struct ConstantShakeLayer
	{
		[MinMaxSlider(0.001f, 10)]
		public Vector2 Frequency;
		[Range(0,100)]public float AmplitudeHorizontal;
		[Range(0,100)]public float AmplitudeVertical;
		[Range(0,100)]public float AmplitudeDepth;
	}
}
