/*
 * Keeps a UI Text showing the current language's string for a key: on Start it subscribes to
 * language changes and fills the text at once, and on destroy it unsubscribes.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
    	private Text textObject;
    	public string localizedKey = "INSERT_KEY_HERE";

    	void Start()
		{
            textObject = GetComponent<Text>();
			LanguageManager languageManager = LanguageManager.Instance;

            languageManager.OnChangeLanguage += OnChangeLanguage;
            // Fills the text immediately, since no change event fires for the language already
            // active.
            OnChangeLanguage(languageManager);
		}

        void OnDestroy()
        {
        	// Skips unsubscribing when no manager instance exists anymore.
        	if(LanguageManager.HasInstance)
            	LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
		
		void OnChangeLanguage(LanguageManager languageManager) {
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}
}
