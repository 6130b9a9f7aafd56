// Stand-in for the Anti-Cheat Toolkit's ObscuredLong: a plain long value with the toolkit's conversions and formatting (no obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Holds a long. Exactly one implicit conversion each way with long, so mixed arithmetic and
    /// comparisons go through the primitive and pick the same overloads as plain long code.</summary>
    [Serializable]
    public struct ObscuredLong : IFormattable
    {
        private long value;

        public ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong obscured)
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
