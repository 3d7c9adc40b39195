using UnityEngine;

/// <summary>
/// Each frame while playerWon is set, it makes the player invincible, shows the score, destroys any
/// Interface object, and enables the win sprite and menu.
/// </summary>
public class Win : MonoBehaviour 
{
	public bool playerWon;

	void Update()
	{
		if (playerWon)
		{
			GameObject.Find ("Player").GetComponent<playerController> ().invincible = true;
			guiText.text = string.Format ("Score: {0}", FindObjectOfType<GameInfo> ().score);
			if (FindObjectOfType<Interface>() != null)
			{
				Destroy(FindObjectOfType<Interface>().gameObject);
			}
			gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find ("WinMenu").GetComponent<WinMenu> ().enabled = true;
		}
	}
}
