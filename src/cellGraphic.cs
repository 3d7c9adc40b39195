using UnityEngine;

/// <summary>
/// Swaps the cell's sprite to its revealed or blocked image. The hidden sprite is stored but not
/// assigned in this class.
/// </summary>
public class cellGraphic : MonoBehaviour 
{
	public Sprite revealed;
	public Sprite hidden;
	public Sprite blocked;
	
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	public void reveal()
	{
		gameObject.GetComponent<SpriteRenderer> ().sprite = revealed;
	}

	public void block()
	{
		gameObject.GetComponent<SpriteRenderer> ().sprite = blocked;
	}
}
