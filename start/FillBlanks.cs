using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Fills the serialized fields that a scene build left null, as the blanks of a scene would be:
	/// a field of the game's own scripts whose type is a widget or another concrete component gets a
	/// new child object holding that component (filled the same way in turn); a field whose type is
	/// on the object itself or an ancestor gets that one (a back-reference, and the guard against
	/// cycles); a GameObject or Transform field gets a bare child. Abstract and interface fields, and
	/// lists, are structure the scene build names: they are left, and every null left is written out
	/// once as a warning.
	/// </summary>
	public static class FillBlanks
	{
		const int MaxDepth = 12;

		static readonly HashSet<string> warned_ = new HashSet<string>();
		static readonly Assembly game_ = typeof(Utility.MonoObject).Assembly;

		public static TextWriter log = Console.Error;

		public static void Fill(params GameObject[] roots)
		{
			foreach (GameObject root in roots)
			{
				foreach (Component component in root.GetComponentsInChildren<Component>(true))
					FillComponent(component, 0);
			}
		}

		static void FillComponent(Component component, int depth)
		{
			if (null == component || component is Transform)
				return;

			FillObject(component, component, depth, 0);
		}

		/// <summary>target is the component or a [Serializable] plain object held by it.</summary>
		static void FillObject(object target, Component owner, int depth, int nesting)
		{
			if (nesting > 4)
				return;

			foreach (FieldInfo field in SerializedFields(target.GetType()))
			{
				Type type = field.FieldType;
				object value = field.GetValue(target);

				if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				{
					if (false == IsNull(value))
						continue;

					UnityEngine.Object filled = Blank(type, field.Name, owner, depth);
					if (null != filled)
						field.SetValue(target, filled);
					else
						Warn(target.GetType(), field);
				}
				else if (null != value && IsPlainSerializable(type))
				{
					FillObject(value, owner, depth, nesting + 1);
				}
			}
		}

		static UnityEngine.Object Blank(Type type, string name, Component owner, int depth)
		{
			if (typeof(GameObject) == type)
				return Child(owner, name).gameObject;

			if (typeof(Transform) == type)
				return Child(owner, name);

			if (false == typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericTypeDefinition)
				return null;

			// The object itself or an ancestor of that type: a back-reference, never a new cycle.
			Component ancestor = owner.gameObject.GetComponentInParent(type, true);
			if (null != ancestor)
				return ancestor;

			if (depth >= MaxDepth)
				return null;

			Component created = Child(owner, name).gameObject.AddComponent(type);
			FillComponent(created, depth + 1);
			return created;
		}

		static Transform Child(Component owner, string name)
		{
			var child = new GameObject(name.Trim('_'));
			child.transform.SetParent(owner.transform, false);
			return child.transform;
		}

		static void Warn(Type type, FieldInfo field)
		{
			string key = type.FullName + "." + field.Name;
			if (warned_.Add(key))
				log.WriteLine("warning: {0} ({1}) is left null", key, field.FieldType.Name);
		}

		/// <summary>The fields that the engine serializes, declared by the game's own scripts.</summary>
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; null != t && typeof(object) != t; t = t.BaseType)
			{
				if (t.Assembly != game_)
					continue;

				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
						continue;
					if (false == f.IsPublic && null == f.GetCustomAttribute<SerializeField>())
						continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					yield return f;
				}
			}
		}

		static bool IsPlainSerializable(Type type)
		{
			return type.IsClass && false == type.IsAbstract && type.IsSerializable && type != typeof(string)
				&& false == typeof(IEnumerable).IsAssignableFrom(type) && false == typeof(Delegate).IsAssignableFrom(type)
				&& false == typeof(UnityEngine.Object).IsAssignableFrom(type);
		}

		static bool IsNull(object value)
		{
			return null == value || (value is UnityEngine.Object o && null == o);
		}
	}
}
