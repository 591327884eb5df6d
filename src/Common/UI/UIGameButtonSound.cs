/*
 * Plays one sound effect through the GameSound singleton on whichever single pointer event the
 * inspector trigger selects. Hover and press callbacks carry a flag, which separates over from out
 * and press from release. A disabled component plays nothing.
 */
using UnityEngine;

namespace Common.UI
{
public class UIGameButtonSound : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	[SerializeField]
	private string sound_key_;

	[SerializeField]
	private Trigger trigger;

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut))
			{
				Utility.MonoSingleton<GameSound>.instance.PlayFXSound (sound_key_);
			}
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if ((isPressed && trigger == Trigger.OnPress) ||
				(!isPressed && trigger == Trigger.OnRelease))
			{
				Utility.MonoSingleton<GameSound>.instance.PlayFXSound (sound_key_);
			}
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Utility.MonoSingleton<GameSound>.instance.PlayFXSound (sound_key_);
		}
	}
}
}
