// Stand-in for the Boo and UnityScript runtimes (Boo.Lang, UnityScript.Lang; not rebuilt): the generator
// base classes of the decompiled coroutines and the runtime helpers the decompiled scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected int _state;
		protected T _current;
		public abstract bool MoveNext();
		public T Current { get { return _current; } }
		object IEnumerator.Current { get { return _current; } }
		// A generator's locals live in its fields, so it cannot be rewound.
		public void Reset() { throw new NotSupportedException(); }
		public void Dispose() { }
		protected bool Yield(int state, T value) { _state = state; _current = value; return true; }
		protected bool YieldDefault(int state) { _state = state; _current = default; return true; }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			MethodInfo op = Conversion(value.GetType(), toType);
			return op != null ? op.Invoke(null, new[] { value }) : Convert.ChangeType(value, toType);
		}

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			MethodInfo op = Conversion(value.GetType(), typeof(bool));
			if (op != null) return (bool)op.Invoke(null, new[] { value });
			if (value is string s) return s.Length > 0;
			return !(value is IConvertible) || Convert.ToDouble(value) != 0;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			Type type = (lhs ?? rhs).GetType();
			MethodInfo op = type.GetMethod("op_Equality", StaticMembers, null, new[] { type, type }, null);
			// An int 1 and a double 1.0 have no op_Equality, so they reach Equals here and compare
			// unequal in this stub, unlike the Boo runtime, which compares numbers of different
			// types by value.
			return op != null ? (bool)op.Invoke(null, new[] { lhs, rhs }) : lhs != null && lhs.Equals(rhs);
		}

		static MethodInfo Conversion(Type from, Type to)
		{
			return from.GetMethods(StaticMembers).Concat(to.GetMethods(StaticMembers)).FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit")
				&& m.ReturnType == to && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// A for-in over a list or array walks it by index, so the loop variable can be written back.
		class ListEnumerator : IEnumerator
		{
			readonly IList list;
			int index = -1;
			public ListEnumerator(IList list) { this.list = list; }
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
			public void Update(object value) { if (!Equals(list[index], value)) list[index] = value; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return Enumerable.Empty<object>().GetEnumerator();
			if (obj is IList list) return new ListEnumerator(list);
			return obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue) { (e as ListEnumerator)?.Update(newValue); }
	}
}
