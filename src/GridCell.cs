/*
 * The base map cell: it holds reveal, blocked and active flags and a type string that levelGrid
 * matches on, and its default action does nothing.
 */
using UnityEngine;

public class GridCell
{
	public bool revealed = false;
	public bool cellBlocked = false;
	public string type;

	public bool cellActive = true;
	
	public GridCell()
	{
		type = "empty";
	}
	
	public virtual void doCellAction()
	{
	}

	public void reveal()
	{
		revealed = true;
	}
}
