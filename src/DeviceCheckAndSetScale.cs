/*
 * Reads the screen's height-to-width ratio once in Awake, classifies the device as tablet-like or
 * phone-like from it, and copies the matching Inspector-supplied vectors onto the UI transforms as
 * local scales and positions. Awake stores the ratio before GetDevice reads it; Start only logs
 * the result.
 */
using UnityEngine;
using UnityEngine.UI;

#region DeviceCheckAndSetScale
/// <summary>
/// Device check and set scale.
/// </summary>
public class DeviceCheckAndSetScale : MonoBehaviour
{
	/// <summary>
	/// Height divided by width, so portrait screens give values above 1; set in Awake before any
	/// other method reads it.
	/// </summary>
	private float aspectRatio;

	#region Variables
	/// <summary>
	/// Names with Ipad or IPad feed the IPad branch and the rest feed the IPhone branch; an S
	/// suffix goes to localScale and a P suffix to localPosition.
	/// </summary>
	public Vector3 bgIpad,bgIphone,moreButtonIpad,moreButtonIphone,
		topRightIpad,topRightIphone,
		bottomIPhoneS,bottomIPadS, bottomIPhoneP, bottomIPadP, 
	     headingIPhoneS,headIPadS, 
	     brilliancyIPhoneS,brilliancyIPadS,
		 tutorialIPadS, tutorialIPhoneS, 
		 ObjectsIpad,ObjectsIphone, 

		BackButtonSpotifyIPhoneP, BackButtonSpotifyIPadP,
		BgSpotifyIPhoneS, BgSpotifyIPadS,
		ContinueLabelIPhoneS,ContinueLabelIPadS,
ContinueLabelIPhoneP,ContinueLabelIPadP;
	public Transform bg,moreButton, topRight,bottom,
	 heading, 
	 brilliancy,TutorialScreen,Objects,SettingsBg,LanguageButton,BackButtonSpotify, BgSpotify, 
	 BackGame, BackFinish,FinishBg,
	 ContinueLabel;
	#endregion

	void Awake()
	{
		// The cast is needed; integer division would give 2048/1536 = 1.
		this.aspectRatio = (float)Screen.height / Screen.width;
		this.FindDeviceAndAssingPos(this.GetDevice());
	}
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("The aspect ratio is : " + this.GetDevice () + this.aspectRatio);
	}
	private string GetDevice ()
	{
		// Strict bounds: 2048x1536 portrait gives 1.333, so IPad; 1920x1080 portrait gives 1.778,
		// so IPhone; any landscape screen gives below 1 and also falls to IPhone.
		if (this.aspectRatio > 1.3f && this.aspectRatio < 1.7f){
			return "IPad";
		}
		else {
			return "IPhone";
		}
	}
	private void FindDeviceAndAssingPos(string device){

		// Each Transform used here must be assigned in the Inspector; an unassigned one throws and
		// leaves the later assignments in that case undone.
		switch (device) {
		case "IPad":
			this.bg.localScale = this.bgIpad;
		this.moreButton.localPosition = this.moreButtonIpad;
			this.topRight.localPosition = this.topRightIpad;
			this.bottom.localScale  = this.bottomIPadS;
			this.bottom.localPosition  = this.bottomIPadP;
			this.heading.localScale = this.headIPadS;
			this.brilliancy.localScale = this.brilliancyIPadS;
			this.TutorialScreen.localScale = this.tutorialIPadS;
			this.Objects.localPosition = this.ObjectsIpad;
			// SettingsBg and FinishBg reuse the background scale, and BackGame and BackFinish
			// reuse the back-button position, so editing one vector moves several objects.
			this.SettingsBg.localScale = this.bgIpad;
			this.BackButtonSpotify.localPosition = this.BackButtonSpotifyIPadP;
			this.BgSpotify.localScale = this.BgSpotifyIPadS;
			this.BackGame.localPosition = this.BackButtonSpotifyIPadP;
			this.BackFinish.localPosition = this.BackButtonSpotifyIPadP;
			this.FinishBg.localScale = this.bgIpad;
			this.ContinueLabel.localPosition = this.ContinueLabelIPadP;
			this.ContinueLabel.localScale = this.ContinueLabelIPadS;
		break;
		case "IPhone":
			this.bg.localScale = this.bgIphone;
			this.moreButton.localPosition = this.moreButtonIphone;
			this.topRight.localPosition = this.topRightIphone;
			this.bottom.localScale  = this.bottomIPhoneS;
			this.bottom.localPosition  = this.bottomIPhoneP;
			this.heading.localScale = this.headingIPhoneS;
			this.brilliancy.localScale = this.brilliancyIPhoneS;
			this.TutorialScreen.localScale = this.tutorialIPhoneS;
			this.Objects.localPosition = this.ObjectsIphone;
			this.SettingsBg.localScale = this.bgIphone;
			this.BackButtonSpotify.localPosition = this.BackButtonSpotifyIPhoneP;
			this.BgSpotify.localScale = this.BgSpotifyIPhoneS;
			this.BackGame.localPosition = this.BackButtonSpotifyIPhoneP;
			this.BackFinish.localPosition = this.BackButtonSpotifyIPhoneP;
			this.FinishBg.localScale = this.bgIphone;
			this.ContinueLabel.localPosition = this.ContinueLabelIPhoneP;
			this.ContinueLabel.localScale = this.ContinueLabelIPhoneS;
		break;
		default:
			break;
		}
	}
}
#endregion
