using UnityEngine;

namespace Example
{
    public static class BossScene
    {
        public static void Build(bool dinosaur) { Example.Build.Camera(); }
    }
}
