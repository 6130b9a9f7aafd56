using UnityEngine;

namespace Example
{
    public static class MiniGameScene
    {
        public static void Build() { Example.Build.Camera(); }
    }
}
