// Stands in for PlayMaker (HutongGames.PlayMaker): FSM variables (FsmFloat, FsmGameObject, ...) and the
// named-variable table of one FSM (FsmVariables).
// A variable is a constant (no name), a reference to the FSM variable of its Name, or None (IsNone:
// a reference to no variable, the state PlayMaker gives a field set to null in an action's Reset).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public abstract class NamedVariable
	{
		[SerializeField]
		private string name_;
		[SerializeField]
		private bool use_variable_;

		protected NamedVariable() { }

		protected NamedVariable(string name) { name_ = name; }

		public string Name { get { return name_; } set { name_ = value; } }

		public bool UseVariable { get { return use_variable_; } set { use_variable_ = value; } }

		public bool IsNone { get { return UseVariable && string.IsNullOrEmpty(Name); } }

		public abstract VariableType VariableType { get; }

		public abstract object RawValue { get; set; }

		internal virtual NamedVariable Copy()
		{
			return (NamedVariable)MemberwiseClone();
		}

		public override string ToString()
		{
			return null == RawValue ? "None" : RawValue.ToString();
		}
	}

	[Serializable]
	public class FsmFloat : NamedVariable
	{
		public FsmFloat() { }
		public FsmFloat(string name) : base(name) { }
		[SerializeField]
		private float value_;
		public float Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Float; } }
		public override object RawValue { get { return Value; } set { Value = (float)value; } }
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	[Serializable]
	public class FsmInt : NamedVariable
	{
		public FsmInt() { }
		public FsmInt(string name) : base(name) { }
		[SerializeField]
		private int value_;
		public int Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Int; } }
		public override object RawValue { get { return Value; } set { Value = (int)value; } }
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	[Serializable]
	public class FsmBool : NamedVariable
	{
		public FsmBool() { }
		public FsmBool(string name) : base(name) { }
		[SerializeField]
		private bool value_;
		public bool Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Bool; } }
		public override object RawValue { get { return Value; } set { Value = (bool)value; } }
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	[Serializable]
	public class FsmString : NamedVariable
	{
		[SerializeField]
		private string value_ = string.Empty;
		public FsmString() { }
		public FsmString(string name) : base(name) { }
		public string Value { get { return value_; } set { value_ = value ?? string.Empty; } }
		public override VariableType VariableType { get { return VariableType.String; } }
		public override object RawValue { get { return Value; } set { Value = (string)value; } }
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	[Serializable]
	public class FsmVector3 : NamedVariable
	{
		public FsmVector3() { }
		public FsmVector3(string name) : base(name) { }
		[SerializeField]
		private Vector3 value_;
		public Vector3 Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Vector3; } }
		public override object RawValue { get { return Value; } set { Value = (Vector3)value; } }
		public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
	}

	[Serializable]
	public class FsmQuaternion : NamedVariable
	{
		public FsmQuaternion() { Value = Quaternion.identity; }
		public FsmQuaternion(string name) : base(name) { Value = Quaternion.identity; }
		[SerializeField]
		private Quaternion value_;
		public Quaternion Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Quaternion; } }
		public override object RawValue { get { return Value; } set { Value = (Quaternion)value; } }
		public static implicit operator FsmQuaternion(Quaternion value) { return new FsmQuaternion { Value = value }; }
	}

	[Serializable]
	public class FsmColor : NamedVariable
	{
		public FsmColor() { }
		public FsmColor(string name) : base(name) { }
		[SerializeField]
		private Color value_;
		public Color Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Color; } }
		public override object RawValue { get { return Value; } set { Value = (Color)value; } }
		public static implicit operator FsmColor(Color value) { return new FsmColor { Value = value }; }
	}

	[Serializable]
	public class FsmGameObject : NamedVariable
	{
		public FsmGameObject() { }
		public FsmGameObject(string name) : base(name) { }
		[SerializeField]
		private GameObject value_;
		public GameObject Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.GameObject; } }
		public override object RawValue { get { return Value; } set { Value = (GameObject)value; } }
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	[Serializable]
	public class FsmObject : NamedVariable
	{
		public FsmObject() { }
		public FsmObject(string name) : base(name) { }
		[SerializeField]
		private UnityEngine.Object value_;
		public UnityEngine.Object Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Object; } }
		public override object RawValue { get { return Value; } set { Value = (UnityEngine.Object)value; } }
		public static implicit operator FsmObject(UnityEngine.Object value) { return new FsmObject { Value = value }; }
	}

	[Serializable]
	public class FsmEnum : NamedVariable
	{
		public FsmEnum() { }
		public FsmEnum(string name) : base(name) { }
		/// <summary>
		/// Unity cannot serialize a field of the abstract type System.Enum, so this value is not
		/// saved and is not copied by Instantiate. PlayMaker's own FsmEnum does keep its value
		/// across copies.
		/// </summary>
		[SerializeField]
		private Enum value_;
		public Enum Value { get { return value_; } set { value_ = value; } }
		public override VariableType VariableType { get { return VariableType.Enum; } }
		public override object RawValue { get { return Value; } set { Value = (Enum)value; } }
	}

	[Serializable]
	public class FsmArray : NamedVariable
	{
		[SerializeField]
		private VariableType element_type_;
		/// <summary>
		/// Without [SerializeField], Unity does not serialize this private field, so an FSM copied
		/// by Instantiate does not get these values. PlayMaker's own FsmArray keeps its values in
		/// the FSM's saved data.
		/// </summary>
		private object[] values_ = new object[0];

		public FsmArray() { }
		public FsmArray(string name) : base(name) { }

		/// <summary>The type every element must have.</summary>
		public VariableType ElementType { get { return element_type_; } set { element_type_ = value; } }
		public VariableType TypeConstraint { get { return ElementType; } }
		public object[] Values { get { return values_; } set { values_ = value ?? new object[0]; } }
		public int Length { get { return values_.Length; } }

		public string[] stringValues
		{
			get { return Array.ConvertAll(values_, (v) => v as string); }
			set { values_ = null == value ? new object[0] : Array.ConvertAll(value, (v) => (object)v); }
		}

		public override VariableType VariableType { get { return VariableType.Array; } }
		public override object RawValue { get { return Values; } set { Values = (object[])value; } }

		internal override NamedVariable Copy()
		{
			var copy = (FsmArray)base.Copy();
			copy.values_ = (object[])values_.Clone();
			return copy;
		}
	}

	/// <summary>
	/// The variables of one FSM, by name, kept in one list a type as PlayMaker keeps them (so a
	/// copy of the FSM made by Instantiate gets copies of them). The graph's actions and the owner's
	/// code share a variable by naming it.
	/// </summary>
	[Serializable]
	public class FsmVariables
	{
		[SerializeField] private List<FsmFloat> floats_ = new List<FsmFloat>();
		[SerializeField] private List<FsmInt> ints_ = new List<FsmInt>();
		[SerializeField] private List<FsmBool> bools_ = new List<FsmBool>();
		[SerializeField] private List<FsmString> strings_ = new List<FsmString>();
		[SerializeField] private List<FsmVector3> vector3s_ = new List<FsmVector3>();
		[SerializeField] private List<FsmQuaternion> quaternions_ = new List<FsmQuaternion>();
		[SerializeField] private List<FsmColor> colors_ = new List<FsmColor>();
		[SerializeField] private List<FsmGameObject> game_objects_ = new List<FsmGameObject>();
		[SerializeField] private List<FsmObject> objects_ = new List<FsmObject>();
		[SerializeField] private List<FsmEnum> enums_ = new List<FsmEnum>();
		[SerializeField] private List<FsmArray> arrays_ = new List<FsmArray>();

		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }

		/// <summary>Null when the FSM has no float variable of that name.</summary>
		public FsmFloat FindFsmFloat(string name)
		{
			return Find(name) as FsmFloat;
		}

		internal NamedVariable Find(string name)
		{
			foreach (var list in Lists())
			{
				foreach (NamedVariable variable in list)
				{
					if (variable.Name == name)
					{
						return variable;
					}
				}
			}
			return null;
		}

		internal void Add(NamedVariable variable)
		{
			var found = Find(variable.Name);
			if (null != found)
			{
				ListOf(found.GetType()).Remove(found);
			}
			ListOf(variable.GetType()).Add(variable);
		}

		private T Get<T>(string name) where T : NamedVariable, new()
		{
			return (T)GetOrCreate(name, typeof(T));
		}

		/// <summary>
		/// The variable of that name, made (with its type's default value) when the FSM has none
		/// yet. A name already used by a variable of another type answers null.
		/// </summary>
		internal NamedVariable GetOrCreate(string name, Type type)
		{
			var found = Find(name);
			if (null != found)
			{
				if (type.IsInstanceOfType(found))
				{
					return found;
				}
				Debug.LogError(string.Format("FSM variable '{0}' is a {1}, not a {2}", name, found.GetType().Name, type.Name));
				return null;
			}
			var created = (NamedVariable)Activator.CreateInstance(type);
			created.Name = name;
			ListOf(type).Add(created);
			return created;
		}

		private System.Collections.IList[] Lists()
		{
			return new System.Collections.IList[] { floats_, ints_, bools_, strings_, vector3s_, quaternions_, colors_, game_objects_, objects_, enums_, arrays_ };
		}

		private System.Collections.IList ListOf(Type type)
		{
			foreach (var list in Lists())
			{
				if (list.GetType().GetGenericArguments()[0] == type)
				{
					return list;
				}
			}
			throw new ArgumentException("not an FSM variable type: " + type.Name);
		}
	}
}
