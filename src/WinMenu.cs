using UnityEngine;

public class WinMenu : MonoBehaviour {
	
	// Design dimensions recommended by Unity documentation
	private const float DESIGN_WIDTH = 1920f;
	private const float DESIGN_HEIGHT = 1080f;
	private Vector3 scale;
	
	// GUI elements we need as instance variables
	private int 	sWidth;
	private int 	sHeight;
	private int		colWidth;
	private int		colHeight;
	private const int PADDING = 20;
	private const int TITLE_HEIGHT = 75;
	private const int SUBTITLE_HEIGHT = 50;
	private const int ROW_HEIGHT = 168;
	
	public GUISkin 	skin;
	private GameInfo data;
	
	// Use this for initialization
	void Start () {
		sWidth = (int)DESIGN_WIDTH;
		sHeight = (int)DESIGN_HEIGHT;
		// Box is 384 × 192 design pixels.
		colWidth = (int)(sWidth * 0.2); // FUDGE
		colHeight = colWidth / 2; // FUDGE 2
		
		scale = new Vector3();
		
		data = FindObjectOfType<GameInfo>();
	}

	void OnGUI () {
		GUI.skin = skin;
		// make sure we do our own resizing! not affecting other GUIs (did for a while)
		scale.x = Screen.width / DESIGN_WIDTH;
		scale.y = Screen.height / DESIGN_HEIGHT;
		scale.z = 1;
		Matrix4x4 guiMatrix = GUI.matrix;
		// The extra translation of 60 is applied in screen pixels, before the scale, so it is not
		// scaled with the layout.
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,60,0), Quaternion.identity, scale);
		
		// Horizontally centred: x = 960 − 192 = 768. Top edge at 540 + 96 = 636, below the screen
		// centre.
		GUILayout.BeginArea(new Rect(sWidth/2 - colWidth/2, sHeight/2 + colHeight/2, colWidth, colHeight)); // position bottom area
		GUILayout.BeginVertical("box");
				
					GUILayout.Label("Score: " + data.score);
					if(GUILayout.Button("Restart")){
						// GameInfo is destroyed before the load. It holds the score shown above.
						Destroy(FindObjectOfType<GameInfo>().gameObject);
						Application.LoadLevel("stage1");
					}
					if(GUILayout.Button("Quit to Main Menu")){
						Destroy(FindObjectOfType<GameInfo>().gameObject);
						Application.LoadLevel("mainMenu");
					}
					if(GUILayout.Button("Quit to Desktop")){
						Application.Quit();
					}
				GUILayout.EndVertical();
		GUILayout.EndArea();
		
		GUI.matrix = guiMatrix; // fix gui
	}
}
