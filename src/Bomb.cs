using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {
	public float power;

	// goes off once its power is set, and is gone a second later
	void Start () {
		foreach(GameObject e in GameObject.FindGameObjectsWithTag("Enemy")){
			Enemy enemy = e.GetComponent<Enemy>();
			if(enemy.state == EnemyState.LOCOMOTION){
				enemy.takeDamage(power);
			}
		}
		Boss boss = FindObjectOfType<Boss>();
		if(boss != null && boss.state != BossState.DYING && boss.state != BossState.DEAD){
			boss.takeDamage(power);
		}
		StartCoroutine(fadeOut());
	}

	IEnumerator fadeOut(){
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
