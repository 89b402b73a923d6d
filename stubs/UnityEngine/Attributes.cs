// Stand-in for Unity's script attributes (engine stand-in): markers only; RequireComponent is read by AddComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type type) { m_Type0 = type; }
		public RequireComponent(Type type, Type type2) : this(type) { m_Type1 = type2; }
		public RequireComponent(Type type, Type type2, Type type3) : this(type, type2) { m_Type2 = type3; }
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
}
