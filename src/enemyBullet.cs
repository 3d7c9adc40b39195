/*
 * Moves an enemy bullet by its velocity each frame, damages the player on contact, and removes the
 * bullet once it leaves the camera's trigger.
 */
using UnityEngine;

public class enemyBullet : MonoBehaviour {
	public Vector2 velocity;
	public float damage = 10;

	void Update () {
		transform.position += new Vector3(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, 0);
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			other.GetComponent<playerController>().takeDamage(damage);
			Destroy(gameObject);
		}
	}

	// destroy when offscreen
	void OnTriggerExit(Collider other){
		if(other.tag == "MainCamera"){
			Destroy(gameObject);
		}
	}
}
