using UnityEngine;

public class playerBullet : MonoBehaviour {
	public float damage; //int times 10 -> percent of enemeies health
	// the actual velocity? plus vector2 more intuitive for 2d
	public Vector2 velocity;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity is in units per second; z is pinned to 0.
		transform.position += new Vector3(
			velocity.x * Time.deltaTime,
			velocity.y * Time.deltaTime, 0);		
	}
	
	void OnTriggerEnter(Collider other){
		// E bullet collision (enemy in its locomotion, I think this shouldnt affect its iframe)
		if(other.tag == "Enemy"){
			var enemy = other.gameObject.GetComponent<Enemy>();
			// Enemies outside LOCOMOTION are not damaged, and the bullet flies on instead of being
			// destroyed.
			if(enemy.state == EnemyState.LOCOMOTION){
				enemy.takeDamage(damage);
				GameObject.Find("bulletHit").GetComponent<AudioSource>().Play();
				Destroy(gameObject);
			}
		}
		if(other.tag == "Boss"){
			var boss = other.gameObject.GetComponent<Boss>();
			// Bosses take hits in every state except DYING and DEAD.
			if(boss.state != BossState.DYING && boss.state != BossState.DEAD){
				boss.takeDamage(damage);
				GameObject.Find("bulletHit").GetComponent<AudioSource>().Play();
				Destroy(gameObject);
			}
		}
	}
	
	// destroy when offscreen
	void OnTriggerExit(Collider other){
		// Removal relies on the camera carrying a trigger collider tagged MainCamera.
		if(other.tag =="MainCamera"){
			Destroy(this.gameObject);
		}
	}
}
