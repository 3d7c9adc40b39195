using UnityEngine;

/// <summary>
/// Shop window, drawn while visible. Prices are public per-item gold costs.
/// </summary>
public class ShopUI : MonoBehaviour {
	const float DESIGN_WIDTH    = 1920f;
	const float DESIGN_HEIGHT   = 1080f;
	
	const int PADDING		 	= 20;						// Padding
	const int TITLE_HEIGHT		= PADDING + 55;				// Title height
	const int SUBTITLE_HEIGHT	= PADDING + 30;				// Subtitle height
	const int ROW_HEIGHT	 	= 168;						// Row height
	
	public GUISkin skin;
	public bool visible;
	
	public int hp1Cost;
	public int hp10Cost;
	public int bombCost;
	
	private GameInfo info;
	
	private Vector3 scale;
	private int sWidth;
	private int sHeight;
	private int colWidth;
	private int colHeight;
	
	// Use this for initialization
	void Start () {
		info = FindObjectOfType<GameInfo>();
		
		sWidth = (int)DESIGN_WIDTH;
		sHeight = (int)DESIGN_HEIGHT;
		colWidth = (int)(sWidth*0.2);
		// Unlike the other menus, the column is square: 384x384, centred at x 768, y 348.
		colHeight = colWidth;
		scale = new Vector3();
	}
	
	void OnGUI() {
		if(visible) {
			GUI.skin = skin;
			// Handle the resizing in a  viewport-based kind of way (where we resize the GUI.matrix to the scale of our aspect ratio)
			scale.x = Screen.width / DESIGN_WIDTH;  // calculate hor scale
			scale.y = Screen.height / DESIGN_HEIGHT; // calculate vert scale
			scale.z = 1;
			var svMat = GUI.matrix; // save current matrix
			// substitute matrix - only scale is altered from standard
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
			
			// The actual GUI layout
			
			GUILayout.BeginArea(new Rect(sWidth/2-colWidth/2, sHeight/2-colHeight/2, colWidth, colHeight));
				GUILayout.BeginVertical("box");
					GUILayout.Label("Shop", "title");
					if(GUILayout.Button("Buy 1 HP - "+hp1Cost + " Gold")) {
						// Needs enough gold and health not exactly at max. The full price is paid
						// even when the clamp trims the gain.
						if(info.playerCurrentGold >= hp1Cost && info.playerCurrentHealth != info.PlayerMaxHealth) {
							info.playerCurrentGold -= hp1Cost;
							info.playerCurrentHealth += 1;
							// Keeps health within 0 to max.
							info.playerCurrentHealth = Mathf.Clamp(info.playerCurrentHealth, 0, info.PlayerMaxHealth);
						}
					}
					
					if(GUILayout.Button("Buy 10 HP - "+hp10Cost + " Gold")) {
						// At max-3, this still costs hp10Cost but restores only 3.
						if(info.playerCurrentGold >= hp10Cost && info.playerCurrentHealth != info.PlayerMaxHealth) {
							info.playerCurrentGold -= hp10Cost;
							info.playerCurrentHealth += 10;
							info.playerCurrentHealth = Mathf.Clamp(info.playerCurrentHealth, 0, info.PlayerMaxHealth);
						}
					}
					
					if(GUILayout.Button("Buy Bomb - "+bombCost + " Gold")) {
						// Bombs rise by one only while below playerMaxBombs, so no clamp is
						// needed.
						if(info.playerCurrentGold >= bombCost && info.playerBombs < info.playerMaxBombs) {
							info.playerCurrentGold -= bombCost;
							info.playerBombs += 1;
						}
					}
					
					if(GUILayout.Button("Close")) {
						// Close only hides the window.
						visible = false;
					}
				GUILayout.EndVertical();
			GUILayout.EndArea();
			
			GUI.matrix = svMat; // restore matrix
		}
	}
}
