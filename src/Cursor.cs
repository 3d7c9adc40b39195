/*
 * Moves a selector one grid cell per button press, clamped to levelGrid's dimensions, and places
 * it in the world with the grid's size and offset. Fire1 moves the player to the selected cell
 * only when that cell is next to the player. Pause and Upgrades toggle the visibility of their
 * menus.
 */
using UnityEngine;

public class Cursor : MonoBehaviour 
{
	public levelGrid level;
	public Vector2 position;
	public bool active;

	void Awake()
	{
		active = true;
		level = FindObjectOfType<levelGrid> ();
	}

	public void setPosition(int x, int y)
	{
		// Clamping keeps the cursor on the grid, so on a 20-wide grid pressing right at x=19
		// leaves it at 19.
		x = (int)Mathf.Clamp (x, 0, level.gridDimension.x - 1);
		y = (int)Mathf.Clamp (y, 0, level.gridDimension.y - 1);

		position = new Vector2 (x, y);
		transform.position = new Vector3(position.x * level.gridSize + level.gridOffset.x, position.y * level.gridSize + level.gridOffset.y, transform.position.z);
	}

	void Update()
	{
		if (active == true)
		{
			if (Input.GetButtonDown("Horizontal"))
			{
				if (Input.GetAxis("Horizontal") > 0)
				{
					setPosition ((int) position.x + 1, (int) position.y);
				}
				else
				{
					setPosition ((int) position.x - 1, (int) position.y);
				}
			}
			if (Input.GetButtonDown("Vertical"))
			{
				if (Input.GetAxis("Vertical") > 0)
				{
					setPosition ((int) position.x, (int) position.y + 1);
				}
				else
				{
					setPosition ((int) position.x, (int) position.y - 1);
				}
			}
			if (Input.GetButtonDown("Fire1"))
			{
				// A limit of 1.5 admits all eight neighbours (diagonals are about 1.41 away) and
				// the player's own cell, but not cells two steps away (2.0).
				if (Vector2.Distance(position, level.info.playerLocation) <= 1.5f)
				{
					level.setPlayerLocation ((int) position.x, (int) position.y);
				}
			}
			if (Input.GetButtonUp("Pause"))
			{
				PauseMenu pm = FindObjectOfType<PauseMenu>();
				pm.visible = !pm.visible;
			}
			if (Input.GetButtonUp("Upgrades"))
			{
				UpgradeTree t = FindObjectOfType<UpgradeTree>();
				t.visible = !t.visible;
			}
		}
	}
}
