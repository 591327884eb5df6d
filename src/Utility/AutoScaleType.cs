/*
 * Defines three scaling choices, Width, Height and Visible, numbered from zero.
 */
using UnityEngine;

namespace Utility
{
	public enum AutoScaleType
	{
		Width,
		Height,
		Visible,
	}
}
