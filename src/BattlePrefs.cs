/*
 * Keeps the boss scenes' saved counters and shows the saved coin and ruby amounts in their labels;
 * the coin label is filled at Start, the ruby label only when RubyCreate is called.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saved counters and the coin and ruby labels of the boss scenes.
/// </summary>
public class BattlePrefs : MonoBehaviour
{
    public Text coinText;
    public Text rubyText;

    void Start()
    {
        CoinCreate();
    }

    /// <summary>
    /// A missing key counts from 0, and each add is saved at once, e.g. 5 stored plus 3 writes 8.
    /// </summary>
    public void CountPlusLong(string tag, long num)
    {
        ObscuredLong count = ObscuredPrefs.GetLong(tag, 0);
        count = count + num;
        ObscuredPrefs.SetLong(tag, count);
        ObscuredPrefs.Save();
    }

    public void CountPlus(string tag, int num)
    {
        ObscuredInt count = ObscuredPrefs.GetInt(tag, 0);
        count = count + num;
        ObscuredPrefs.SetInt(tag, count);
        ObscuredPrefs.Save();
    }

    public void RubyCreate()
    {
        rubyText.text = ObscuredPrefs.GetInt("RUBY", 0).ToString("n0");
    }

    public void CoinCreate()
    {
        coinText.text = ObscuredPrefs.GetLong("COIN", 0).ToString("n0");
    }
}
