// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that UnityScript code compiled
// to C# calls for late-bound operators and casts (plain .NET replacement, members the project calls).
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // "+" with a string on either side concatenates; numbers are written with the invariant culture.
        public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }

        public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, Text(rhs)); }

        public static string op_Addition(object lhs, string rhs) { return string.Concat(Text(lhs), rhs); }

        private static string Text(object value)
        {
            return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value?.ToString();
        }

        /// <summary>"==" on untyped values: numbers compare by value whatever their boxed type,
        /// otherwise a user-defined == of the operands' type, otherwise Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == rhs) return true;
            if (lhs == null || rhs == null) return false;
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (IsIntegral(lhs) && IsIntegral(rhs))
                    return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            }
            MethodInfo op = FindOperator(lhs.GetType(), "op_Equality", lhs.GetType(), rhs.GetType())
                ?? FindOperator(rhs.GetType(), "op_Equality", lhs.GetType(), rhs.GetType());
            if (op != null) return (bool)op.Invoke(null, new[] { lhs, rhs });
            return lhs.Equals(rhs);
        }

        /// <summary>Late-bound cast: the value itself when it already is of the type, a user-defined
        /// implicit / explicit conversion, or a numeric conversion; otherwise InvalidCastException.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            Type from = value.GetType();
            MethodInfo op = FindConversion(from, from, toType) ?? FindConversion(toType, from, toType);
            if (op != null) return op.Invoke(null, new[] { value });
            if (IsNumber(value) && IsNumberType(toType))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot cast from '" + from.FullName + "' to '" + toType.FullName + "'.");
        }

        /// <summary>Truth of an untyped value: null is false, numbers are true when not zero,
        /// strings when not empty, bool as it is, anything else true.</summary>
        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool b) return b;
            if (value is string s) return s.Length != 0;
            if (IsNumber(value)) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            MethodInfo op = FindConversion(value.GetType(), value.GetType(), typeof(bool));
            return op == null || (bool)op.Invoke(null, new[] { value });
        }

        /// <summary>Unboxes any boxed number (or a value with a conversion) to int.</summary>
        public static int UnboxInt32(object value)
        {
            if (value is int i) return i;
            if (value == null) throw new NullReferenceException("Cannot unbox null to int.");
            return (int)Coerce(value, typeof(int));
        }

        private static bool IsNumber(object value) { return value != null && IsNumberType(value.GetType()); }

        private static bool IsNumberType(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !t.IsEnum;
                default:
                    return false;
            }
        }

        private static bool IsIntegral(object value)
        {
            return !(value is float || value is double || value is decimal);
        }

        private static MethodInfo FindOperator(Type owner, string name, Type lhs, Type rhs)
        {
            foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name != name) continue;
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 2 && p[0].ParameterType.IsAssignableFrom(lhs) && p[1].ParameterType.IsAssignableFrom(rhs))
                    return m;
            }
            return null;
        }

        private static MethodInfo FindConversion(Type owner, Type from, Type to)
        {
            foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if ((m.Name != "op_Implicit" && m.Name != "op_Explicit") || m.ReturnType != to) continue;
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from)) return m;
            }
            return null;
        }
    }
}
