using System;

namespace OutGame.UI
{
	/*
	 * Editor inspector decorations for serialized fields: each tells the editor what kind of
	 * field it is. They do nothing at run time.
	 */

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUILabelAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUIToggleAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUIDisableAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUIGameObjectAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUITextureForResetTextAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUIParentAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MyGUIGridAttribute : Attribute
	{
	}
}
