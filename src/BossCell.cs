using UnityEngine;

public class BossCell : GridCell {
	
	// Use this for initialization
	public BossCell () {
		type = "boss";
	}
	
	public override void doCellAction(){
		// The level name is stored before the fade starts, so it names the level being left.
		Object.FindObjectOfType<GameInfo>().returnName = Application.loadedLevelName;
		
		// for now acting like a loot and respawn cell
		cellActive = false;
		fadeScreen();
	}
	
	// using local instance method, since everyone else seems to do it
	private void fadeScreen(){
		CameraFade fader = GameObject.Find("CameraFade").GetComponent<CameraFade>();
		fader.customFade(Color.clear,Color.black,"Boss1",false); // testing
	}
	
}
