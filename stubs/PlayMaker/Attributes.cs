// Stands in for PlayMaker (HutongGames.PlayMaker): the attributes and enums that describe action fields to PlayMaker's editor.
// They carry no behaviour here; the values are kept so code can read them back.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only None and Variable are defined in this stub, unlike PlayMaker, whose UIHint also has
	/// hints such as Tag, Layer and TextArea for action fields.
	/// </summary>
	public enum UIHint
	{
		None,
		Variable
	}

	public enum VariableType
	{
		Unknown = -1,
		Float,
		Int,
		Bool,
		GameObject,
		String,
		Vector2,
		Vector3,
		Color,
		Rect,
		Material,
		Texture,
		Quaternion,
		Object,
		Array,
		Enum
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { Category = category; }
		public string Category { get; private set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { Text = text; }
		public string Text { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { Hint = hint; }
		public UIHint Hint { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType) { ObjectType = objectType; }
		public Type ObjectType { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		public ActionSectionAttribute(string section) { Section = section; }
		public string Section { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { Type = type; }
		public Type Type { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HasFloatSliderAttribute : Attribute
	{
		public HasFloatSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
		public float MinValue { get; private set; }
		public float MaxValue { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class VariableTypeAttribute : Attribute
	{
		public VariableTypeAttribute(VariableType type) { Type = type; }
		public VariableType Type { get; private set; }
	}
}
