using UnityEngine;

/// <summary>
/// Game-over screen drawn with IMGUI in a fixed 1920x1080 design space; OnGUI scales that space to
/// the real screen through GUI.matrix.
/// </summary>
public class GameOver : MonoBehaviour {
	const float DESIGN_WIDTH    = 1920f;
	const float DESIGN_HEIGHT   = 1080f;

	const int PADDING	 		= 20;						// Padding
	const int TITLE_HEIGHT		= PADDING + 55;				// Title height
	const int SUBTITLE_HEIGHT	= PADDING + 30;				// Subtitle height
	const int ROW_HEIGHT	 	= 168;						// Row height

	
	private Vector3 scale;
	private int sWidth;
	private int sHeight;
	private int colWidth;
	private int colHeight;
	
	public GUISkin skin;
	private GameInfo data;
	public Texture2D text;
	// Use this for initialization
	void Start () {
		Camera cam = GameObject.Find("Main Camera").camera;
		cam.backgroundColor = Color.black;
		fadeScreen();
		
		sWidth = (int)DESIGN_WIDTH;
		sHeight = (int)DESIGN_HEIGHT;
		// Column is 20% of the design width, 384 px, and half as tall, 192 px. The area below
		// starts at x 768 and y 636.
		colWidth = (int)(sWidth*0.2);
		colHeight = colWidth/2;
		scale = new Vector3();
		
		//set data
		data = FindObjectOfType<GameInfo>();
	}
	
	void fadeScreen() {
		CameraFade cameraFade = GameObject.Find("CameraFade").GetComponent<CameraFade>();
		cameraFade.customFade(Color.black, Color.clear, string.Empty, false);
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
		GUILayout.BeginArea(new Rect(sWidth/2-colWidth/2, sHeight/2+colHeight/2, colWidth, colHeight));
			GUILayout.BeginVertical("box");
				// data is looked up once in Start, so a GameInfo must already exist when this
				// scene starts.
				GUILayout.Label("Score: " + data.score);
				if(GUILayout.Button("Restart")) {
					// StageInit only creates default data when no GameInfo is found, so the old
					// object must go for the restart to begin fresh.
					Destroy(FindObjectOfType<GameInfo>().gameObject);
					Application.LoadLevel ("stage1");
				}
				if(GUILayout.Button("Quit to Main Menu")) {
					Destroy(FindObjectOfType<GameInfo>().gameObject);
					Application.LoadLevel ("mainMenu");
				}
				if(GUILayout.Button("Quit to Desktop")) {
					Application.Quit ();
				}
			GUILayout.EndVertical();
		GUILayout.EndArea();
		
		// Restore only after every Begin has its End, or later GUI drawing inherits the scale.
		GUI.matrix = svMat; // restore matrix
	}
}
