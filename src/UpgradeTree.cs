/*
 * Shows a three-column upgrade menu (offense, defense, utility) while `visible` is true. It is
 * laid out at a fixed 1920x1080 and scaled to the real screen through GUI.matrix. Start builds
 * jagged arrays in which each inner array is one tier row of display data. OnGUI walks those rows
 * and looks up each upgrade's live rank in GameInfo.upgrades by name. On a click it spends one
 * skill point and raises that rank, but only if the tier requirement for that upgrade holds. Start
 * sets `visible` to false, and other code must set it true.
 */
using UnityEngine;

public class UpgradeTree : MonoBehaviour {

	// the design width and height, recommended by Unity's documentation
	private const float DESIGN_WIDTH = 1920f;
	/// <summary>
	/// scale holds the screen-to-design ratio and is recomputed on every visible OnGUI pass.
	/// </summary>
	private const float DESIGN_HEIGHT = 1080f;
	private Vector3 scale;
	// screen width and height
	private int		sWidth;
	/// <summary>
	/// Despite the names, both are set to the design size in Start, because all drawing happens in
	/// design coordinates under the scaling matrix.
	/// </summary>
	private int		sHeight;
	// here's our GUI width and height, for the modal boxes
 	private int		botBarHeight;
	private int		topBarHeight;
	private int		colWidth;
	private int		colHeight;
	private const int PADDING = 20;
	private const int TITLE_HEIGHT = 75;
	private const int SUBTITLE_HEIGHT = 50;
	/// <summary>
	/// Vertical step between tier rows inside a column.
	/// </summary>
	private const int ROW_HEIGHT = 168;
	private const int ICON_SIZE = 128;
	
	// player
	public GUISkin skin;
	/// <summary>
	/// Found in Start; supplies playerSkillPoints and the upgrades collection keyed by upgrade
	/// name.
	/// </summary>
	private GameInfo info;
	// where is our modal?
	public bool visible;

	// and texture things
	public Texture2D shotPower;	
	/// <summary>
	/// Assigned in the inspector; a null icon makes the button show the upgrade's name instead.
	/// </summary>
	public Texture2D homing;
	public Texture2D shotBranches;
	public Texture2D bombPower;
	public Texture2D satellite;
	public Texture2D satPower;
	public Texture2D satFireRate;
	public Texture2D hpUp;
	public Texture2D barrier;
	public Texture2D defUp;
	public Texture2D invincibilityTime;
	public Texture2D drain;
	public Texture2D gold;
	public Texture2D movement;
	public Texture2D focus;
	public Texture2D goldMagnet;
	public Texture2D bombPowerHover;
	public Texture2D barrierHover;
	public Texture2D invincibilityTimeHover;
	public Texture2D goldHover;
	public Texture2D goldMagnetHover;

	// some internal stuff for the ranks		
	private class Upgrade{
		public Texture2D icon;
		public string name;
		public string tooltip;
		public Upgrade(string name, Texture2D icon, string tooltip){
			this.name = name;
			this.icon = icon;
			this.tooltip = tooltip;
		}
	}
	
	// arrays of upgrade classes
	private Upgrade[][] offense;
	/// <summary>
	/// Outer index is the tier row, drawn top to bottom; the inner array holds the upgrades shown
	/// side by side in that row.
	/// </summary>
	private Upgrade[][] defense;
	private Upgrade[][] utility;
	
	
	// initializes the component
	void Start () {
		// A GameInfo must exist when Start runs, since OnGUI dereferences it without a check.
		info = FindObjectOfType<GameInfo>();
		visible = false;

		sWidth = (int)DESIGN_WIDTH;
		sHeight = (int)DESIGN_HEIGHT;
		// Worked numbers: bottom bar (int)(1080*0.13)=140, top bar (int)(1080*0.05)=54.
		botBarHeight = (int)(sHeight * 0.13); // a little higher than HUD, on account of defaut gui padding
		topBarHeight = (int)(sHeight * 0.05);
		// (int)(1920*0.33)=633; colHeight then becomes 1080-54-140-75-40=771.
		colWidth = (int)(sWidth * 0.33); // three columns
		colHeight = sHeight - topBarHeight - botBarHeight - TITLE_HEIGHT - 2 * PADDING;

		// Only allocated here; its components are overwritten each frame in OnGUI.
		scale = new Vector3();
		
		// initialize all the upgrade arrays here
		offense = new Upgrade[][]{new Upgrade[]{new Upgrade("Shot Power", shotPower, "(Tier 1)\nIncrease bullet power.")}, new Upgrade[]{new Upgrade("Satellite", satellite, "(Tier 2, requires 5 ranks in Tier 1)\nGives you satellites (max 3)."), new Upgrade("Bomb Quantity", bombPower, "(Tier 2, requires 5 ranks in Tier 1)\nIncreases bomb capacity.")}, new Upgrade[]{new Upgrade("Shot Branches", shotBranches, "(Tier 3, requires 4 ranks in Tier 2)\nIncreases number of bullet branches.")}, new Upgrade[]{new Upgrade("Sat Power", satPower, "(Tier 4, requires 1 rank in Tier 3)\nSatellites fire more powerful shots."), new Upgrade("Sat Fire Rate", satFireRate, "(Tier 4, requires 1 rank in Tier 3)\nSatellites fire more quickly.")}};
		// Every name must exist as a key in GameInfo.upgrades, because OnGUI indexes by it. The
		// tooltip prerequisites match the checks in OnGUI; for example, Drain needs six ranks
		// summed across the three tier-2 defense upgrades.
		defense = new Upgrade[][]{new Upgrade[]{new Upgrade("HP Up", hpUp, "(Tier 1)\nIncreases HP.")}, new Upgrade[]{new Upgrade("Barrier", barrier,"(Tier 2, requires 5 ranks in Tier 1)\nHit Fire3 to use a split second shield."), new Upgrade("Def Up", defUp,"(Tier 2, requires 5 ranks in Tier 1)\nIncreases defense."), new Upgrade("Invincibility Time", invincibilityTime,"(Tier 2, requires 5 ranks in Tier 1)\nIncreases time spent invincible after getting hit.")}, new Upgrade[]{new Upgrade("Drain", drain,"(Tier 3, requires 6 ranks in Tier 2)\nEach enemy killed gives back a percentage of health (0.1% per rank)")}};
		// Utility rows carry no tier requirement in OnGUI; each row holds a single upgrade.
		utility = new Upgrade[][]{new Upgrade[]{new Upgrade("Gold", gold,"Each gold drop is worth more. (10% per rank)")}, new Upgrade[]{new Upgrade("Movement", movement,"Movement speed increases.")}, new Upgrade[]{new Upgrade("Focus", focus,"Fire faster when focusing.")}, new Upgrade[]{new Upgrade("Gold Magnet", goldMagnet,"Gold will be attracted to your current position.")}};
	}


	// does the actual rendering of our menu
	void OnGUI () {

		// let's do our own resizing or our blur will mess up other GUIs!
		if(visible){
			// The skin must define the named styles used below ("title", "UILabel", "subtitle",
			// "Upgrade", "UpgRank").
			GUI.skin = skin;

			// Example: a 1280x720 screen gives 0.667 on both axes; a 2560x1080 screen gives
			// x=1.333 and y=1, so the menu stretches horizontally.
			scale.x = Screen.width / DESIGN_WIDTH;
			scale.y = Screen.height / DESIGN_HEIGHT;
			scale.z = 1;
			// Saved so it can be restored at the end; otherwise GUIs drawn after this one would
			// inherit the scale.
			Matrix4x4 guiMatrix = GUI.matrix;
			GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
			
			//begin drawing the menu
			GUI.Box(new Rect(0,topBarHeight,sWidth,sHeight - topBarHeight - botBarHeight), string.Empty); // draw modal
			// The area spans the modal box: 1080-54-140=886 design pixels tall.
			GUILayout.BeginArea(new Rect(0, topBarHeight, sWidth, sHeight - topBarHeight - botBarHeight)); // open max area	
				GUILayout.BeginVertical(); // open vertical
					// draw Title
					GUILayout.BeginArea(new Rect(0, PADDING, sWidth, TITLE_HEIGHT)); // open title width
					GUILayout.Label("Upgrades", "title");
					// Nested area coordinates are relative to the title area, so the points
					// readout sits PADDING in from the left on the title row.
					GUILayout.BeginArea(new Rect(PADDING, 0, sWidth, TITLE_HEIGHT)); // open total points
					GUILayout.BeginHorizontal();
					GUILayout.Label("Points: ", "UILabel");
					GUILayout.Label("" + info.playerSkillPoints);
					GUILayout.EndHorizontal();
					GUILayout.EndArea(); // close total points
					GUILayout.EndArea(); // close title width
					
					
					
					// starting with offense:
					GUILayout.BeginArea(new Rect(PADDING, TITLE_HEIGHT + PADDING, colWidth - PADDING, colHeight)); // open offense area
						// The column's subtitle sits at the top of this box; rows are placed below
						// it with absolute areas.
						GUILayout.BeginVertical("box");
						GUILayout.Label("Offense", "subtitle"); // add title
						for(int i = 0; i < offense.Length; i++){
							// Row i starts at 95+168*i inside the column. The fourth row (i=3)
							// starts at 599 and ends at 767, just inside colHeight 771.
							GUILayout.BeginArea(new Rect(0, TITLE_HEIGHT + PADDING + ROW_HEIGHT*i, colWidth, ROW_HEIGHT)); // open row area
							GUILayout.BeginHorizontal();
							// Flexible space on both sides centres the row's buttons.
							GUILayout.FlexibleSpace();
							for( int j = 0; j < offense[i].Length; j++){
								Upgrade u = offense[i][j];
								// The live rank record, both checked and incremented below.
								GameInfo.Upgrade cu = info.upgrades[u.name];
								GUIContent content;
								// With no icon the name is shown as text; the tooltip is attached
								// either way and read back through GUI.tooltip at the bottom.
								if(u.icon == null){
									content = new GUIContent(u.name, u.icon, u.tooltip);
								}else{
									content = new GUIContent(null, u.icon, u.tooltip);
								}
								GUILayout.BeginVertical();
								// True only on the pass in which the button is clicked.
								if(GUILayout.Button(content, "Upgrade")){
									// Needs a spare point and a rank below max, plus the tier
									// rule. Shot Branches needs Satellite plus Bomb Quantity ranks
									// totalling at least 4 (e.g. 3+1). Sat Power and Sat Fire Rate
									// need one rank of Shot Branches.
									if( info.playerSkillPoints > 0 && cu.currentRank < cu.maxRanks &&
									   (u.name == "Shot Power" ||
									 ((u.name == "Satellite" || u.name == "Bomb Quantity") && info.upgrades["Shot Power"].currentRank >= 5) ||
									 (u.name == "Shot Branches" && info.upgrades["Bomb Quantity"].currentRank + info.upgrades["Satellite"].currentRank >= 4) ||
									 ((u.name == "Sat Power" || u.name == "Sat Fire Rate") && info.upgrades["Shot Branches"].currentRank >= 1))){
										info.playerSkillPoints--;
										cu.currentRank++;
										// Buying bomb capacity also hands over one bomb
										// immediately.
										if(u.name == "Bomb Quantity"){
											info.playerBombs ++;
										}
									}
								}
								
								// Shows progress as current/max, e.g. "2/5".
								GUILayout.Label("" + cu.currentRank + "/" + cu.maxRanks, "UpgRank");
								
								GUILayout.EndVertical(); // close button
							}
							GUILayout.FlexibleSpace();
							GUILayout.EndHorizontal(); // close row
							GUILayout.EndArea();
						}
					GUILayout.EndVertical(); // close offense
					GUILayout.EndArea();
					
					// onto defense!
					GUILayout.BeginArea(new Rect(PADDING + colWidth, TITLE_HEIGHT + PADDING, colWidth - PADDING, colHeight)); // open defense area
						GUILayout.BeginVertical("box");
						GUILayout.Label("Defense", "subtitle"); // add title
						for(int i = 0; i < defense.Length; i++){
							GUILayout.BeginArea(new Rect(0, TITLE_HEIGHT + PADDING + ROW_HEIGHT*i, colWidth, ROW_HEIGHT)); // open row area
							GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace(); // FLEXITUP
							for( int j = 0; j < defense[i].Length; j++){
								Upgrade u = defense[i][j];
								GameInfo.Upgrade cu = info.upgrades[u.name];
								GUIContent content;
								if(u.icon == null){
									content = new GUIContent(u.name, u.icon, u.tooltip);
								}else{
									content = new GUIContent(null, u.icon, u.tooltip);
								}
								GUILayout.BeginVertical();
								if(GUILayout.Button(content, "Upgrade")){
									// Tier 2 needs five HP Up ranks. Drain needs six ranks across
									// Barrier, Def Up and Invincibility Time combined, e.g. 2+2+2.
									if( info.playerSkillPoints > 0 && cu.currentRank < cu.maxRanks &&
									   (u.name == "HP Up" ||
									 ((u.name == "Barrier" || u.name ==  "Def Up" || u.name ==  "Invincibility Time") && info.upgrades["HP Up"].currentRank >= 5) ||
									 (u.name == "Drain" && info.upgrades["Barrier"].currentRank + info.upgrades["Def Up"].currentRank + info.upgrades["Invincibility Time"].currentRank >= 6))){
										info.playerSkillPoints--;
										cu.currentRank++;
										// An HP Up purchase also adds 10 to current health at
										// once.
										if(u.name == "HP Up"){
											info.playerCurrentHealth += 10;
										}
									}
								}
								
								GUILayout.Label("" + cu.currentRank + "/" + cu.maxRanks, "UpgRank");
								
								GUILayout.EndVertical(); // close button
							}
							GUILayout.FlexibleSpace();
							GUILayout.EndHorizontal(); // close row
							GUILayout.EndArea();
						}
					GUILayout.EndVertical(); // close defense
					GUILayout.EndArea();
					
					// utiity
					GUILayout.BeginArea(new Rect(PADDING + colWidth * 2, TITLE_HEIGHT + PADDING, colWidth - PADDING, colHeight)); // open utility area
						GUILayout.BeginVertical("box");
						GUILayout.Label("Utility", "subtitle"); // add title
						for(int i = 0; i < utility.Length; i++){
							GUILayout.BeginArea(new Rect(0, TITLE_HEIGHT + PADDING + ROW_HEIGHT*i, colWidth, ROW_HEIGHT)); // open row area
							GUILayout.BeginHorizontal();
							GUILayout.FlexibleSpace();
							for( int j = 0; j < utility[i].Length; j++){
								Upgrade u = utility[i][j];
								GameInfo.Upgrade cu = info.upgrades[u.name];
								GUIContent content;
								if(u.icon == null){
									content = new GUIContent(u.name, u.icon, u.tooltip);
								}else{
									content = new GUIContent(null, u.icon, u.tooltip);
								}
								GUILayout.BeginVertical();
								if(GUILayout.Button(content, "Upgrade")){
									// Utility upgrades are limited only by points and max rank, in
									// any order.
									if( info.playerSkillPoints > 0 && cu.currentRank < cu.maxRanks){
										info.playerSkillPoints--;
										cu.currentRank++;
									}
								}
								
								GUILayout.Label("" + cu.currentRank + "/" + cu.maxRanks, "UpgRank");
								
								GUILayout.EndVertical(); // close button
							}
							GUILayout.FlexibleSpace();
							GUILayout.EndHorizontal(); // close row
							GUILayout.EndArea();
						}
					GUILayout.EndVertical(); // close utility
					GUILayout.EndArea();
					
					// tooltips
					GUILayout.BeginArea(new Rect(PADDING + colWidth, TITLE_HEIGHT + PADDING, colWidth - PADDING, colHeight));
						// Drawn after every button, because GUI.tooltip only holds the hovered
						// control's tooltip once that control has been drawn this pass. It
						// overlays the middle column, pushed to the bottom by the flexible space.
						GUILayout.FlexibleSpace();
						GUILayout.Label(GUI.tooltip, GUILayout.Height(100));
					GUILayout.EndArea();
					
				GUILayout.EndVertical(); // close vertical
			GUILayout.EndArea();
			
			

			
			// Restores the matrix saved above.
			GUI.matrix = guiMatrix; // and back to the drawing board
		
		}
	}
}
