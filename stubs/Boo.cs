// Replacement for the Boo runtime (Boo.Lang) and UnityScript.Lang that UnityScript-compiled
// scripts call: only the members the scripts use.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		/// <summary>Applies the operator to the boxed numbers with C#'s own promotion (float * int is float).</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) => operatorName switch
		{
			"op_Multiply" => (dynamic)lhs * (dynamic)rhs,
			"op_Division" => (dynamic)lhs / (dynamic)rhs,
			_ => throw new NotSupportedException(operatorName),
		};

		/// <summary>Sets a property or field of that name, converting the value to its type.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			if (property != null)
				property.SetValue(target, Convert.ChangeType(value, property.PropertyType));
			else
			{
				var field = target.GetType().GetField(name);
				field.SetValue(target, Convert.ChangeType(value, field.FieldType));
			}
			return value;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			var property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}
}
