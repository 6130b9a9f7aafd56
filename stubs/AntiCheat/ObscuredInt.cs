// Stand-in for the Anti-Cheat Toolkit's ObscuredInt: a plain int value with the toolkit's conversions and formatting (no obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Holds an int. Exactly one implicit conversion each way with int, so mixed arithmetic and
    /// comparisons go through the primitive and pick the same overloads as plain int code.</summary>
    [Serializable]
    public struct ObscuredInt : IFormattable
    {
        private int value;

        public ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        public static ObscuredInt operator ++(ObscuredInt obscured)
        {
            return new ObscuredInt(obscured.value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt obscured)
        {
            return new ObscuredInt(obscured.value - 1);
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
