/*
 * Runs the boss fight. A timer steps the boss through three bullet patterns fired from a prefab,
 * and touching it hurts the player. takeDamage moves it to DYING and, a second later, to DEAD,
 * which sets the Win flag that the player has won.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour {
	public BossState state = BossState.IDLE;
	public float health = 1000;
	public float attackTime = 2f;
	public float bulletSpeed = 5f;
	public enemyBullet bullet;

	private float timeInState;

	// IDLE -> BURST -> BEAM -> SHOWER -> IDLE, attacking on entering each
	void Update () {
		if(state == BossState.DYING || state == BossState.DEAD){
			return;
		}
		timeInState += Time.deltaTime;
		// Only the threshold is subtracted, so the overshoot carries into the next cycle: with
		// attackTime 2, a total of 2.05 leaves 0.05 counted toward the next attack.
		if(timeInState >= attackTime){
			timeInState -= attackTime;
			state = state == BossState.SHOWER ? BossState.IDLE : state + 1;
			attack();
		}
	}

	void attack(){
		Vector2 position = transform.position;
		if(state == BossState.BURST){
			for(int i = 0; i < 12; i++){
				float angle = i * 30 * Mathf.Deg2Rad;
				fire(position, new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)));
			}
		}
		if(state == BossState.BEAM){
			Vector2 direction = ((Vector2)GameObject.Find("Player").transform.position - position).normalized;
			for(int i = 0; i < 5; i++){
				// Each beam bullet starts 0.5 further back along the aim line, so all five travel
				// toward the player as one row.
				fire(position - direction * (0.5f * i), direction);
			}
		}
		if(state == BossState.SHOWER){
			for(int i = 0; i < 8; i++){
				fire(new Vector2(-9 + i * 1.25f, 6), new Vector2(0, -1));
			}
		}
	}

	void fire(Vector2 from, Vector2 direction){
		var shot = Instantiate(bullet, from, Quaternion.identity) as enemyBullet;
		shot.velocity = direction * bulletSpeed;
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			other.GetComponent<playerController>().takeDamage(10);
		}
	}

	public void takeDamage(float damage){
		// Damage is scaled by ten, so a hit of 5 removes 50 of the default 1000 health.
		health -= damage * 10;
		if(health <= 0 && state != BossState.DYING && state != BossState.DEAD){
			state = BossState.DYING;
			FindObjectOfType<GameInfo>().score += 1000;
			StartCoroutine(die());
		}
	}

	IEnumerator die(){
		yield return new WaitForSeconds(1f);
		state = BossState.DEAD;
		FindObjectOfType<Win>().playerWon = true;
	}
}
