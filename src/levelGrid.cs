using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the map grid and its sprites, and moves the player across it. Cell data lives in
/// GameInfo.grid, so a grid survives scene changes and is generated only when that field is null,
/// while sprites are rebuilt on every load in gridGraphics with the same [x][y] indices. Each move
/// through setPlayerLocation reveals the surrounding 3x3 area, runs the cell's action, counts a
/// turn, and blocks columns from the left. Stepping onto a blocked cell sends the player into the
/// shooter stage at a higher difficulty.
/// </summary>
public class levelGrid : MonoBehaviour 
{
	public GameObject player;
	public float baseDifficulty;
	public float gridSize;
	public Vector2 gridDimension;
	public Vector2 gridOffset;
	public int currentStage;
	public int turnsToBlockedColumn = 5;

	public Vector2 enemyRange;

	public GameObject enemyCell;
	public GameObject shopCell;
	public GameObject emptyCell;
	public GameObject bossCell;

	public GameInfo info;
	public List<List<GameObject>> gridGraphics;

	void Start () 
	{
		info = FindObjectOfType<GameInfo>();
		player = GameObject.Find ("playerIcon");
		generate ();
	}

	public void generate()
	{
		//only generate a new grid if data return is null
		if (info.grid == null)
		{
			// Each outer list is a column, so cells are indexed [x][y].
			info.grid = new List<List<GridCell>> ((int)(gridDimension.x));
			for (int x = 0; x < (int)gridDimension.x; x ++)
			{
				info.grid.Add(new List<GridCell>());
				for (int y = 0; y < (int)gridDimension.y; y ++)
				{
					info.grid[x].Add(new GridCell());
				}
			}
			// Enemies are placed before shops, so shops only take cells that are still empty. The
			// boss column is written last inside generateEnemies.
			generateEnemies ();
			generateShops ();
		}

		//this grid tracks spawned UI elements 
		gridGraphics = new List<List<GameObject>> ((int)(gridDimension.x));
		for (int x = 0; x < (int)gridDimension.x; x ++)
		{
			gridGraphics.Add(new List<GameObject>());
			for (int y = 0; y < (int)gridDimension.y; y ++)
			{
				gridGraphics[x].Add(null);
			}
		}

		generateGraphics ();
		// firstCheck stops a blocked start cell from loading the shooter stage. This call still
		// adds one turn on each scene load.
		setPlayerLocation ((int) info.playerLocation.x, (int) info.playerLocation.y, true);
		// The cursor starts on the player's cell.
		FindObjectOfType<Cursor> ().setPosition((int) info.playerLocation.x, (int) info.playerLocation.y);
	}

	private void generateEnemies()
	{
		// The float Range is truncated, so an enemyRange of (5, 8) gives 5 to 8 enemies, and 9
		// only at the exact float maximum.
		int enemies = (int) Random.Range (enemyRange.x, enemyRange.y + 1);
		Debug.Log ("Generating " + enemies + " enemies.");
		// This retries until enough empty cells are filled, so the enemy count must fit in the
		// free cells or the loop never ends.
		while (enemies > 0)
		{
			// Truncating a float in [0, width-1] keeps enemies to columns 0 through width-2,
			// except at the exact maximum, which stays clear of the boss column.
			int x = (int) Random.Range(0, gridDimension.x - 1);
			int y = (int) Random.Range(0, gridDimension.y);

			//don't spawn enemy on start node
			if (x == 0 && y == 2)
			{
				continue;
			}
			else if (info.grid[x][y].type == "empty")
			{
				// Difficulty rises by 0.1 for every two columns through integer division. For
				// example, x=5 gives baseDifficulty + 0.2.
				EnemyCell newCell = new EnemyCell();
				//increase the difficulty of battles the further right you travel
				newCell.difficulty = baseDifficulty + ((x/2) * 0.1f);
				info.grid[x][y] = newCell;
				enemies--;
			}
		}

		//generate final boss
		for (int y = 0; y < gridDimension.y; y++)
		{
			// Boss cells fill the entire last column and overwrite anything placed there.
			BossCell side = new BossCell();
			info.grid[(int) gridDimension.x - 1][y] = side;
		}
	}

	private void generateShops()
	{
		// One shop goes in each quarter of the width. With a width of 20 the multiplier is 5,
		// giving columns 0–4, 5–9, 10–14 and 15–19, where the integer Range excludes its maximum.
		int multiplier = (int) (gridDimension.x / 4.0f);
		for (int i = 0; i < 4; i ++)
		{
			bool generated = false;
			while (generated != true)
			{
				int pos_x =	(int)Random.Range (multiplier * i, multiplier * i + multiplier);
				int pos_y = (int) Random.Range(0, gridDimension.y);

				//don't spawn on start tile
				if (pos_x == 0 && pos_y == 2)
				{
					continue;
				}
				//don't spawn on boss
				else if (pos_x == gridDimension.x - 1)
				{
					// The last quarter contains the boss column, so a roll on it is redrawn.
					continue;
				}
				else if (info.grid[pos_x][pos_y].type == "empty")
				{
					ShopCell newCell = new ShopCell();
					info.grid[pos_x][pos_y] = newCell;
					generated = true;
				}
			}
		}
	}

	public void generateGraphics()
	{
		for (int x = 0; x < (int) gridDimension.x; x ++)
		{
			for (int y = 0; y < (int) gridDimension.y; y ++)
			{
				GameObject ourgameobject = null;
				// The sprite prefab is chosen by the cell's type string, which must be one of the
				// four listed types.
				if (info.grid[x][y] != null && info.grid[x][y].type == "enemy")
				{
					ourgameobject = Instantiate(enemyCell) as GameObject;
				}
				else if (info.grid[x][y].type == "shop")
				{
					ourgameobject = Instantiate(shopCell) as GameObject;
				}
				else if (info.grid[x][y].type == "boss")
				{
					ourgameobject = Instantiate(bossCell) as GameObject;
				}
				else if (info.grid[x][y].type == "empty")
				{
					ourgameobject = Instantiate(emptyCell) as GameObject;
				}

				// The position uses the same grid-to-world formula as Cursor and the player icon.
				ourgameobject.transform.position = new Vector3(x * gridSize + gridOffset.x, y * gridSize + gridOffset.y, 0);
				// The blocked sprite takes priority over the revealed one.
				if (info.grid[x][y].cellBlocked == true)
				{
					ourgameobject.GetComponent<cellGraphic>().block();
				}
				else if (info.grid[x][y].revealed == true)
				{
					ourgameobject.GetComponent<cellGraphic>().reveal();
				}
				//set the sprite data to null if the cell isn't used
				if (info.grid[x][y].cellActive == false)
				{
					// Inactive cells, such as used enemies or shops, are drawn with no sprite.
					ourgameobject.GetComponent<SpriteRenderer>().sprite = null;
				}
				gridGraphics[x][y] = ourgameobject;
			}
		}
	}

	public void setPlayerLocation(int x, int y, bool firstCheck = false)
	{
		// Order matters here: the area is revealed before the cell acts, and columns are blocked
		// only after the turn is counted, so a column blocked this turn only matters on the next
		// move.
		info.playerLocation = new Vector2 (x, y);
		player.transform.position = new Vector3(info.playerLocation.x * gridSize + gridOffset.x, info.playerLocation.y * gridSize + gridOffset.y, -1);

		revealArea (x, y);
		checkGrid(firstCheck);
		info.turns ++;
		setBlockedColumns ();
	}

	private void revealArea(int x, int y)
	{
		for (int tempX = (x - 1); tempX <= x + 1; tempX++)
		{
			for (int tempY = (y - 1); tempY <= (y + 1); tempY++)
			{
				// Bounds checks trim the 3x3 square at the edges, so a corner reveals only 4
				// cells.
				if (tempX >= 0 && tempX < (int) gridDimension.x && tempY >= 0  && tempY < (int) gridDimension.y)
				{
					reveal (tempX, tempY);
				}
			}
		}
	}

	private void reveal(int x, int y)
	{
		// Cells that are already revealed are skipped, so their graphic is not reset.
		if (info.grid[x][y] != null && info.grid[x][y].revealed == false)
		{
			info.grid[x][y].reveal();
			gridGraphics[x][y].GetComponent<cellGraphic>().reveal();
		}
	}

	private void setBlockedColumns()
	{
		// Integer division: with 5 turns per column, turns 5–9 block column 0, and turn 10 also
		// blocks column 1.
		int shifts = info.turns / turnsToBlockedColumn;
		for (int column = 0; column < shifts; column ++)
		{
			for (int y = 0; y < (int) gridDimension.y; y ++)
			{
				// Every earlier column is blocked again on each call, and blocked cells also stop
				// being active.
				info.grid[column][y].cellBlocked = true;
				info.grid[column][y].cellActive = false;
				gridGraphics[column][y].GetComponent<cellGraphic>().block();
			}
		}
	}

	private void checkGrid(bool firstCheck = false)
	{
		int x = (int) info.playerLocation.x;
		int y = (int) info.playerLocation.y;

		//there is an active cell action in this square
		if (info.grid[x][y] != null && info.grid[x][y].cellActive == true)
		{
			// An action may open the shop or start a fade to the shooter stage.
			info.grid[x][y].doCellAction();
			if (info.grid[x][y].type == "enemy")
			{
				// Enemy sprites are cleared at once, because the battle consumes the cell.
				gridGraphics[x][y].GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		else if (info.grid[x][y].cellBlocked == true && !firstCheck)
		{
			// A blocked cell forces a battle one difficulty step above the base, then returns to
			// this scene.
			FindObjectOfType<GameInfo>().currentLevelDifficulty = (baseDifficulty + 1);
			FindObjectOfType<GameInfo>().returnName = Application.loadedLevelName;
			Application.LoadLevel("shooterStage");
		}
	}

	void Update () 
	{
	
	}
}
