// Stand-in for the Anti-Cheat Toolkit's Storage namespace: an empty anchor so `using CodeStage.AntiCheat.Storage;` compiles (ObscuredPrefs lives in ObscuredTypes).
namespace CodeStage.AntiCheat.Storage
{
    /// <summary>Nothing in the scripts uses this namespace; it only has to exist.</summary>
    public static class StorageAnchor
    {
    }
}
