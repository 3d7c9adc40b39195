/*
 * Moves a shooter-stage enemy leftward on a loop and hurts the player on contact. On death it pays
 * the player XP, gold, score and drained health, then fades back to the map scene once no tagged
 * enemy is left alive.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public EnemyState state = EnemyState.LOCOMOTION;
	public float health;
	public float speed = 2f;

	private GameInfo data;

	void Start () {
		data = FindObjectOfType<GameInfo>();
		// Health scales with the level's difficulty: difficulty 1 gives 100, which the tenfold
		// damage scaling removes in ten hits of 1.
		health = 100 * data.currentLevelDifficulty;
	}

	// drift left, coming back in at the right edge
	void Update () {
		if(state == EnemyState.LOCOMOTION){
			transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);
			if(transform.position.x < -10){
				transform.position = new Vector3(10, transform.position.y, transform.position.z);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && state == EnemyState.LOCOMOTION){
			other.GetComponent<playerController>().takeDamage(10 * data.currentLevelDifficulty);
		}
	}

	public void takeDamage(float damage){
		health -= damage * 10;
		if(health <= 0 && state == EnemyState.LOCOMOTION){
			state = EnemyState.DYING;
			playerController player = FindObjectOfType<playerController>();
			player.addXP(20);
			player.addGold(10);
			data.score += 100;
			// Each Drain rank heals 0.1% of max health per kill: rank 10 with max 100 gives 100 ×
			// 0.001 × 10 = 1.
			data.playerCurrentHealth = Mathf.Clamp(data.playerCurrentHealth + data.PlayerMaxHealth * 0.001f * data.upgrades["Drain"].currentRank, 0, data.PlayerMaxHealth);
			Destroy(gameObject);
			state = EnemyState.DEAD;

			// last one down: back to the map
			foreach(GameObject e in GameObject.FindGameObjectsWithTag("Enemy")){
				if(e.GetComponent<Enemy>().state != EnemyState.DEAD){
					return;
				}
			}
			CameraFade fader = GameObject.Find("CameraFade").GetComponent<CameraFade>();
			fader.customFade(Color.clear, Color.black, data.returnName, false);
		}
	}
}
