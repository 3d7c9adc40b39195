/*
 * A grid cell that starts a battle when entered. It stores its difficulty and the current scene
 * name in GameInfo, deactivates itself, and fades to black before loading "shooterStage".
 */
using UnityEngine;

public enum EnemyState {ALIVE, DYING, DEAD, LOCOMOTION};

public class EnemyCell : GridCell 
{
	public float difficulty;
	public float delay;

	public EnemyCell()
	{
		type = "enemy";
	}

	public override void doCellAction ()
	{
		Object.FindObjectOfType<GameInfo> ().currentLevelDifficulty = difficulty;
		Object.FindObjectOfType<GameInfo> ().returnName = Application.loadedLevelName;
		// The cell is deactivated before the scene leaves so that checkGrid skips it when the
		// stored grid is reused on return.
		cellActive = false;
		fadeScreen ();
	}

	private void fadeScreen()
	{
		CameraFade fader = GameObject.Find ("CameraFade").GetComponent<CameraFade> ();
		fader.customFade (Color.clear, Color.black, "shooterStage", false);
	}
}
