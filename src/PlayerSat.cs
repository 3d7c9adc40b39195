/*
 * Circles a satellite around the player and fires player bullets from it, at an interval that
 * upgrade ranks shorten.
 */
using UnityEngine;

public class PlayerSat : MonoBehaviour {
	public float phase; // degrees around the player
	public float timeSinceLastShot;
	public float radius = 1.5f;
	public float turnTime = 2f;
	public playerBullet bullet;

	private GameInfo data;
	private Transform player;

	void Start () {
		data = FindObjectOfType<GameInfo>();
		player = GameObject.Find("Player").transform;
	}

	void Update () {
		// With turnTime 2 the satellite turns 180 degrees a second.
		phase += 360 / turnTime * Time.deltaTime;
		float angle = phase * Mathf.Deg2Rad;
		transform.position = player.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;

		// Rank 0 gives one shot a second; rank 5 gives 1 − 0.75 = 0.25 seconds.
		float fireRate = 1f - 0.15f * data.upgrades["Sat Fire Rate"].currentRank;
		timeSinceLastShot += Time.deltaTime;
		if(timeSinceLastShot >= fireRate){
			timeSinceLastShot -= fireRate;
			var shot = Instantiate(bullet, transform.position, Quaternion.identity) as playerBullet;
			shot.damage = 1 + data.upgrades["Sat Power"].currentRank;
		}
	}
}
