/*
 * Shows the terms-and-policy panel at start unless the saved "TermsAndPolicyAccepted" value is 1.
 * The two link buttons open the terms and privacy pages in a browser. Accepting writes 1 and sends
 * a tracking event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TermsAndPolicyController : MonoBehaviour
{
	private void Start()
	{
		this.ifTermsAndPolicyAccepted = PlayerPrefs.GetInt("TermsAndPolicyAccepted", 0);
		if (this.ifTermsAndPolicyAccepted == 1)
		{
			this.termsAndPolicyControllerPanel.SetActive(false);
		}
		else
		{
			this.termsAndPolicyControllerPanel.SetActive(true);
		}
	}

	public void TermOfServiceButton()
	{
		Application.OpenURL("https://www.game-studio.example/tos");
	}

	public void PrivacyPolicyButton()
	{
		Application.OpenURL("https://www.game-studio.example/privacy-policy");
	}

	public void AcceptTermAndPolicyButton()
	{
		// Start compares the stored value with exactly 1, so any other stored value, including the
		// default 0, shows the panel on the next start.
		PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
		MyFirebaseTracking.FirstInteraction();
	}

	public GameObject termsAndPolicyControllerPanel;

	private int ifTermsAndPolicyAccepted;
}
