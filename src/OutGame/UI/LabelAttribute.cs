using System;

namespace OutGame.UI
{
	/// <summary>
	/// The name the editor inspector shows for a serialized field. No run-time effect.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class LabelAttribute : Attribute
	{
		public string text { get; private set; }

		public LabelAttribute(string text)
		{
			this.text = text;
		}
	}
}
