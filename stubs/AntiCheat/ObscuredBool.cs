// Stand-in for the Anti-Cheat Toolkit's ObscuredBool: a plain bool value with the toolkit's conversions and formatting (no obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Holds a bool. Exactly one implicit conversion each way with bool, so mixed arithmetic and
    /// comparisons go through the primitive and pick the same overloads as plain bool code.</summary>
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>, IFormattable
    {
        private bool value;

        public ObscuredBool(bool value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool obscured)
        {
            return obscured.value;
        }

        public bool Equals(ObscuredBool other)
        {
            return value.Equals(other.value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool && Equals((ObscuredBool)obj);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }

        /// <summary>A bool has no format strings; the format is ignored, as bool.ToString ignores the provider.</summary>
        public string ToString(string format)
        {
            return value.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return value.ToString(formatProvider);
        }
    }
}
