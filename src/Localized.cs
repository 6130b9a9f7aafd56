/*
 * Switches SmartLocalization's language and then refreshes the ItemManager texts so they are
 * rebuilt in the new language; Start refreshes them once on load.
 */
using SmartLocalization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Localized : MonoBehaviour
{
    public ItemManager im;
    void Start()
    {
        TextUpdate();
    }

    public void TextUpdate()
    {
        im.MargnetText();
        im.CreateMaxCountText();
        im.AutoCreateText();
        im.RubyBoxText();
        im.FastGrowText();
        im.ShurikenMaxCountText();
        im.ShurikenTimeText();
    }
    public void Korea()
    {
        LanguageManager.Instance.ChangeLanguage("ko-KR");
        TextUpdate();
    }
    public void English()
    {
        LanguageManager.Instance.ChangeLanguage("en");
        TextUpdate();
    }
}
