// Stand-in for the Anti-Cheat Toolkit's ObscuredBool: a plain bool value with the toolkit's conversions (no obfuscation).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>Holds a bool. Exactly one implicit conversion each way with bool, so mixed arithmetic and
    /// comparisons go through the primitive and pick the same overloads as plain bool code.</summary>
    [Serializable]
    public struct ObscuredBool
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

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
