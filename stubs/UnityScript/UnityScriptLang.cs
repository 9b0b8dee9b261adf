// Stand-in for the UnityScript runtime library (UnityScript.Lang): Array, UnityBuiltins and
// Extensions (plain .NET replacement, members the project calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable untyped list.</summary>
    [Serializable]
    public class Array : IEnumerable
    {
        private readonly List<object> items;

        public Array() { items = new List<object>(); }

        public Array(params object[] values) { items = new List<object>(values ?? new object[0]); }

        public int length
        {
            get { return items.Count; }
            set
            {
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object value) { items.Add(value); }

        public void Clear() { items.Clear(); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void Sort() { items.Sort(System.Collections.Comparer.Default.Compare); }

        public void Reverse() { items.Reverse(); }

        /// <summary>Copies the items into a typed array (element type given), unboxing each.</summary>
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(items[i], type), i);
            return result;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>Like JavaScript: the items joined with ",".</summary>
        public override string ToString()
        {
            var parts = new string[items.Count];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = items[i] == null ? string.Empty : Convert.ToString(items[i], CultureInfo.InvariantCulture);
            return string.Join(",", parts);
        }
    }

    /// <summary>UnityScript's global functions.</summary>
    public static class UnityBuiltins
    {
        /// <summary>Like JavaScript: leading spaces, a sign and the digits that follow; other text ends the number. No digits gives 0.</summary>
        public static int parseInt(string value)
        {
            if (value == null) return 0;
            int i = 0, n = value.Length;
            while (i < n && char.IsWhiteSpace(value[i])) i++;
            bool negative = false;
            if (i < n && (value[i] == '+' || value[i] == '-')) negative = value[i++] == '-';
            long result = 0;
            while (i < n && value[i] >= '0' && value[i] <= '9' && result <= int.MaxValue)
                result = result * 10 + (value[i++] - '0');
            if (negative) result = -result;
            return (int)Math.Clamp(result, int.MinValue, int.MaxValue);
        }

        /// <summary>Like JavaScript: the longest number at the start (after spaces) is read; none gives NaN.</summary>
        public static float parseFloat(string value)
        {
            if (value == null) return float.NaN;
            int start = 0, n = value.Length;
            while (start < n && char.IsWhiteSpace(value[start])) start++;
            int i = start;
            if (i < n && (value[i] == '+' || value[i] == '-')) i++;
            if (string.CompareOrdinal(value, i, "Infinity", 0, 8) == 0)
                return value[start] == '-' ? float.NegativeInfinity : float.PositiveInfinity;
            int digits = 0;
            while (i < n && char.IsDigit(value[i])) { i++; digits++; }
            if (i < n && value[i] == '.') { i++; while (i < n && char.IsDigit(value[i])) { i++; digits++; } }
            if (digits == 0) return float.NaN;
            if (i < n && (value[i] == 'e' || value[i] == 'E'))
            {
                int j = i + 1;
                if (j < n && (value[j] == '+' || value[j] == '-')) j++;
                if (j < n && char.IsDigit(value[j])) { while (j < n && char.IsDigit(value[j])) j++; i = j; }
            }
            return float.Parse(value.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(float value) { return value; }
    }

    /// <summary>UnityScript's extension members on .NET types.</summary>
    public static class Extensions
    {
        public static int get_length(string value) { return value.Length; }
    }
}
