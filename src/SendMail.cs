/*
 * Opens the mail app with a subject holding the app version, platform and ConstantsGE.VERSION, and
 * a localized body followed by device, OS and language.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SendMail : MonoBehaviour {

	public void EmailUs() {
		string email = "support@apps.example";
		string versionText = MyEscapeURL (MV_Runtime.GetAppVersionName() + " (" + MV_Runtime.GetPlatformName() + ") " + ConstantsGE.VERSION);		
		string body = MyEscapeURL (LocalizationManager.GetTermTranslation("-> Enter your message here <-") 
			+ "\n\n-----------------------------------------" +
			"\nDevice: " + SystemInfo.deviceModel +
			"\nOS: " + SystemInfo.operatingSystem +
			"\nLanguage: " + LocalizationManager.CurrentLanguage +
			"\n-----------------------------------------");
		Application.OpenURL("mailto:" + email + "?subject=" + versionText + "&body=" + body);
	}

	private string MyEscapeURL(string url) {
		// EscapeURL writes spaces as '+', which mail apps show literally. Real plus signs are
		// already %2B, so only spaces change.
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
}
