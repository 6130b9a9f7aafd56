// Stand-in for the Anti-Cheat Toolkit's ObscuredFloat: a plain float value with the toolkit's conversions and formatting (no obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Holds a float. Exactly one implicit conversion each way with float, so mixed arithmetic and
    /// comparisons go through the primitive and pick the same overloads as plain float code.</summary>
    [Serializable]
    public struct ObscuredFloat : IFormattable
    {
        private float value;

        public ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public string ToString(string format)
        {
            return value.ToString(format);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return value.ToString(format, formatProvider);
        }
    }
}
