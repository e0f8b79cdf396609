using System.Text;
using UnityEngine.UI;
using UnityEngine;

//Page telling the player we're currently downloading resources
public class LoadingResources : MenuPage
{
	public override void Init(Main inMain) {
		menuId = "LoadingResources";
		outlineEnabled = true;
		headlineVer = 0;
		headlineString = inMain.gameText.GetString("loadingResources");
		subheading = new string[] {inMain.gameText.GetString("pleaseWait")};
		base.Init (inMain);
	}

	//Listen for when we're done downloading.
	public override void Update(bool inUpdateControls) {
		// Runs every frame whatever inUpdateControls is; the page closes on the first frame the
		// clips report as loaded.
		if(main.loadManager.IsLevelClipsLoaded()) {
			mainMenu.CompleteResume ();
		}
	}
	//Can't process input here. Make sure we can't be taken back.
	public override bool ClickGamepadStart(int player) {
		return false;
	}
}
