/*
 * Draws the in-game heads-up display every GUI pass: a bottom bar with health, bombs, experience,
 * level and an upgrades toggle, and a top bar with score and gold. Layout is computed once in
 * Start in a fixed 1920x1080 design space, and OnGUI scales that space to the real screen through
 * GUI.matrix. All values are read live from the GameInfo found at Start, and the button flips
 * visibility on the UpgradeTree found at the same time.
 */
using UnityEngine;

public class Interface : MonoBehaviour {
	const float DESIGN_WIDTH    = 1920f;
	const float DESIGN_HEIGHT   = 1080f;
	
	const int PADDING_X			= 20;
	const int PADDING_TOP_Y	 	= 10;
	const int PADDING_BOT_Y	 	= 15;
	
	
	private Vector3 scale;
	private GameInfo info;
	private UpgradeTree upgrades;
	
	private int sWidth;
	private int sHeight;
	
	private int botBarY;
	private int botBarHeight;
	private int topBarHeight;
	
	private int leftColWidth;
	private int rightColWidth;
	private int cenColWidth;
	
	public GUISkin skin;
	public Texture2D HPBarFill;
	
	// Use this for initialization
	void Start () {
		info = FindObjectOfType<GameInfo>();
		upgrades = FindObjectOfType<UpgradeTree>();
		
		sWidth = (int)DESIGN_WIDTH;
		sHeight = (int)DESIGN_HEIGHT;
		// With the 1080 design height this gives botBarY 939 and botBarHeight 140, so the bottom
		// bar spans design rows 939 to 1079.
		botBarY = (int)(sHeight*0.87);
		botBarHeight = (int)(sHeight*0.13);
		topBarHeight = (int)(sHeight*0.05);
		// Each side column is 576 design pixels wide; the right one starts at 1920 - 20 - 576 =
		// 1324.
		leftColWidth = (int)(sWidth*0.3);
		rightColWidth = (int)(sWidth*0.3);
		cenColWidth = 128;
		scale = new Vector3();
	}
	
	void OnGUI() {
		GUI.skin = skin;
		
		// Handle the resizing in a  viewport-based kind of way (where we resize the GUI.matrix to the scale of our aspect ratio)
		scale.x = Screen.width / DESIGN_WIDTH;  // calculate hor scale
		scale.y = Screen.height / DESIGN_HEIGHT; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		// The actual GUI layout
		GUI.Box(new Rect(0, botBarY, sWidth, botBarHeight), string.Empty);
		GUILayout.BeginArea(new Rect(PADDING_X, botBarY+PADDING_BOT_Y, leftColWidth, botBarHeight-PADDING_BOT_Y));
			GUILayout.BeginHorizontal();
				GUILayout.Label("HP:", "UILabel");
				// The fill width is the health fraction times 450 design pixels, for example 50 of
				// 100 health gives 225.
				GUILayout.Box(string.Empty, "HPBarFill", GUILayout.Width((info.playerCurrentHealth/(float)info.PlayerMaxHealth)*450));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
				GUILayout.Label("Bombs:", "UILabel");
				GUILayout.Label(info.playerBombs + "/" + info.playerMaxBombs);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// Same rectangle as the fill area above; drawn afterwards, so the text box with current
		// and maximum health sits on top of the fill bar.
		GUILayout.BeginArea(new Rect(PADDING_X, botBarY+PADDING_BOT_Y, leftColWidth, botBarHeight-PADDING_BOT_Y));
			GUILayout.BeginHorizontal();
				GUILayout.Label("HP:", "UILabel");
				GUILayout.Box(Mathf.RoundToInt(info.playerCurrentHealth)+"/"+info.PlayerMaxHealth, "HPBar");
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
				GUILayout.Label("Bombs:", "UILabel");
				GUILayout.Label(info.playerBombs + "/" + info.playerMaxBombs);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(sWidth-PADDING_X-rightColWidth, botBarY+PADDING_BOT_Y, rightColWidth, botBarHeight-30));
			GUILayout.BeginHorizontal();
				GUILayout.Label("XP:", "UILabel");
				// The float cast makes the ratio fractional, for example 30 of 120 XP gives 0.25 *
				// 450 = 112.5 design pixels.
				GUILayout.Box(string.Empty, "XPBarFill", GUILayout.Width(((float)info.playerCurrentXP/info.playerNextLevelXP)*450));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
				GUILayout.Label("Level:", "UILabel");
				GUILayout.Label("" + info.playerLevel);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// Repeats the XP area rectangle so the numeric XP box overlays the fill bar drawn just
		// before it.
		GUILayout.BeginArea(new Rect(sWidth-PADDING_X-rightColWidth, botBarY+PADDING_BOT_Y, rightColWidth, botBarHeight-30));
			GUILayout.BeginHorizontal();
				GUILayout.Label("XP:", "UILabel");
				GUILayout.Box(info.playerCurrentXP+"/"+info.playerNextLevelXP, "XPBar");
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
				GUILayout.Label("Level:", "UILabel");
				GUILayout.Label("" + info.playerLevel);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// Centred horizontally: 960 - 64 = 896 for the 128-wide column.
		GUILayout.BeginArea(new Rect(sWidth/2-cenColWidth/2, botBarY+PADDING_BOT_Y, cenColWidth, botBarHeight-30));
			if(GUILayout.Button("Upgrades (U)")) {
				upgrades.visible = !upgrades.visible;
				// The Cursor component is switched opposite to the upgrade panel, so it is active
				// only while the panel is hidden.
				FindObjectOfType<Cursor>().active = !upgrades.visible;
			}
		GUILayout.EndArea();
		
		GUI.Box(new Rect(0, 0, sWidth, topBarHeight), string.Empty);
		GUILayout.BeginArea(new Rect(PADDING_X, PADDING_TOP_Y, leftColWidth, topBarHeight-PADDING_TOP_Y));
			GUILayout.BeginHorizontal();
				GUILayout.Label("Score:", "UILabel");
				GUILayout.Label("" + info.score);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUILayout.BeginArea(new Rect(sWidth-PADDING_X-rightColWidth, PADDING_TOP_Y, rightColWidth, topBarHeight-PADDING_TOP_Y));
			GUILayout.BeginHorizontal();
				GUILayout.Label("Gold:", "UILabel");
				GUILayout.Label("" + info.playerCurrentGold);
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		
		// GUI.matrix is global state, so restoring it keeps GUI drawn after this call at the
		// unscaled default.
		GUI.matrix = svMat; // restore matrix
	}
}
