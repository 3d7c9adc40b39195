/*
 * Reads input each frame to toggle the pause menu, switch focus mode, fire bullets, drop bombs,
 * raise a timed barrier and move within fixed bounds. Rates, counts and damage come from the
 * shared GameInfo stats and upgrade ranks. Timed effects run as coroutines started by name. A
 * lethal hit sets paused, which stops all input handling in Update.
 */
using UnityEngine;
using System.Collections;

public class playerController : MonoBehaviour {
	
	// Basic Shoot/Focus variables
	public playerBullet bullet;
	/// <summary>
	/// Accumulates held-fire time; each shot consumes one playerFireRate interval from it.
	/// </summary>
	private float timeSinceLastShot;
	private bool focus;
	
	// data from menu/save
	public GameInfo data;
	
	// invincibility variables
	public bool invincible;
	
	// bomb variables	
	public GameObject bomb;
	
	// part offset stuff (where is our shots))
	public Vector3 shotOffset;

	// otheer stuffsss
	public float oldFireRate;
	/// <summary>
	/// Movement multiplier applied while focus is held.
	/// </summary>
	public float focusFactor = 0.25f;
	
	// satellites
	public GameObject sat;
		
	// Use this for initialization
	void Start () {
		// Replaces any inspector value with the scene's GameInfo.
		data = FindObjectOfType<GameInfo>();

		// One satellite per Satellite rank, spaced by phase (0, 120, 240) and by a staggered shot
		// timer (0, 0.33, 0.66).
		for(int i = 0; i < data.upgrades["Satellite"].currentRank; i++){
			var realSat = Instantiate(sat, transform.position, Quaternion.identity) as GameObject;
			realSat.GetComponent<PlayerSat>().phase = 120 * i;
			realSat.GetComponent<PlayerSat>().timeSinceLastShot = 0.33f * i;
		}
		// GameObject.Find only returns active objects, so the barrier must start active in the
		// scene; it is hidden right after.
		barrier = GameObject.Find("barrier");
		barrier.SetActive(false);
		canBarrier = true;
	}
	
	/// <summary>
	/// barrierActive blocks damage; canBarrier gates reuse until the cooldown ends.
	/// </summary>
	public GameObject barrier;
	public bool barrierActive;
	public bool canBarrier;
	
	// Update is called once per frame
	void Update () {
		// While paused, no input is read, including the pause toggle itself.
		if(!paused){
			// Menu STUFF
			if(Input.GetButtonUp("Pause")){
				PauseMenu p = FindObjectOfType<PauseMenu>();
				
				p.visible = !p.visible;
			}
			
			// bullet gen and stuff
			if(Input.GetButtonDown("Focus")){
				focus = true;
				// The rate is saved for restoring on release. With Focus rank 3, an interval of
				// 0.1 becomes 0.1*(1-0.3)=0.07, so shots come faster.
				oldFireRate = data.playerFireRate;
				data.playerFireRate = oldFireRate * (1f - data.upgrades["Focus"].currentRank / 10f);
			}
			if(Input.GetButtonUp("Focus")){
				focus = false;
				data.playerFireRate = oldFireRate;
			}
			if(Input.GetButtonDown("Fire1")){
				// Priming with a full interval makes the first shot fire on the press frame, since
				// GetButton is also true that frame.
				timeSinceLastShot = data.playerFireRate;
			}
			// At most one bomb at a time, detected by Unity's default clone name.
			if(Input.GetButtonDown("Fire2") && GameObject.Find("bomb(Clone)") == null && data.playerBombs > 0){
				var realBomb = Instantiate(bomb, transform.position + shotOffset, Quaternion.identity) as GameObject;
				realBomb.GetComponent<Bomb>().power = data.playerBombPower;
				data.playerBombs--;
			}
			// The barrier is only available with at least one Barrier rank, and not during
			// cooldown.
			if(Input.GetButtonDown("Fire3") && canBarrier && data.upgrades["Barrier"].currentRank > 0){
				barrierActive = true;
				canBarrier = false;
				barrier.SetActive(true);
				StartCoroutine("barrierTimer");
			}
			if(Input.GetButton("Fire1")){
				// fire repeatedly until button is let go (ie when its actually held)
				timeSinceLastShot += Time.deltaTime;
				// Fires several shots in one frame when the frame is longer than the interval;
				// playerFireRate must stay positive for this loop to end.
				while(timeSinceLastShot >= data.playerFireRate){
					shootBullets();
				}
			}

			// movemyn
			float deltaX = Input.GetAxis("Horizontal");
			float deltaY = Input.GetAxis("Vertical");
			Vector3 deltaPos = new Vector3(deltaX * data.PlayerSpeed, deltaY * data.PlayerSpeed, 0);
			if(focus){
				// Focus slows movement as well as changing fire rate.
				deltaPos *= focusFactor;
			}
			// bounds check
			transform.position = new Vector3(Mathf.Clamp(transform.position.x + deltaPos.x, -9, 9),Mathf.Clamp(transform.position.y + deltaPos.y, -5,5),0);
		}
	}
	
	/// <summary>
	/// Damage equals the Shot Power rank. Each Shot Branches rank adds a bullet at +5, -5, +10 and
	/// -10 degrees in turn, so rank 4 fires five bullets.
	/// </summary>
	void shootBullets(){
		var bullet1 = Instantiate(bullet, transform.position + shotOffset, Quaternion.identity) as playerBullet;
		bullet1.damage = data.upgrades["Shot Power"].currentRank;
		// Subtracting rather than zeroing keeps the leftover time for the next shot.
		timeSinceLastShot -= data.playerFireRate;
		
		data.shotsFired ++;
		
		// extra bullet controllers:
		if(data.upgrades["Shot Branches"].currentRank >= 1){
			var secondBullet = Instantiate(bullet, transform.position + shotOffset, Quaternion.identity) as playerBullet;
			secondBullet.damage = data.upgrades["Shot Power"].currentRank;
			
			// Keeps the prefab's speed but rotates its direction by 5 degrees (0.0873 rad),
			// matching the sprite rotation.
			secondBullet.velocity = secondBullet.velocity.magnitude * new Vector2(Mathf.Cos(.0872664626f), Mathf.Sin(.0872664626f));
			secondBullet.transform.rotation = Quaternion.Euler(new Vector3(0,0,5));
		}
		if(data.upgrades["Shot Branches"].currentRank >= 2){
			var thirdBullet = Instantiate(bullet, transform.position + shotOffset, Quaternion.identity) as playerBullet;
			thirdBullet.damage = data.upgrades["Shot Power"].currentRank;

			thirdBullet.velocity = thirdBullet.velocity.magnitude * new Vector2(Mathf.Cos(-.0872664626f), Mathf.Sin(-.0872664626f));
			thirdBullet.transform.rotation = Quaternion.Euler(new Vector3(0,0,-5));
		}
		
		if(data.upgrades["Shot Branches"].currentRank >= 3){
			var fourthBullet = Instantiate(bullet, transform.position + shotOffset, Quaternion.identity) as playerBullet;
			fourthBullet.damage = data.upgrades["Shot Power"].currentRank;

			fourthBullet.velocity = fourthBullet.velocity.magnitude * new Vector2(Mathf.Cos(.17453292f), Mathf.Sin(.17453292f));
			fourthBullet.transform.rotation = Quaternion.Euler(new Vector3(0,0,10));
		}
		if(data.upgrades["Shot Branches"].currentRank >= 4){
			var fifthBullet = Instantiate(bullet, transform.position + shotOffset, Quaternion.identity) as playerBullet;
			fifthBullet.damage = data.upgrades["Shot Power"].currentRank;

			fifthBullet.velocity = fifthBullet.velocity.magnitude * new Vector2(Mathf.Cos(-.17453292f), Mathf.Sin(-.17453292f));
			fifthBullet.transform.rotation = Quaternion.Euler(new Vector3(0,0,-10));
		}
		
		// play sound!!!
		GameObject.Find("playerFire").GetComponent<AudioSource>().Play();
		
	}
	
	public bool paused;
	public bool dead;
	public bool gameOver;
	private Animator animator;
	
	/// <summary>
	/// Returns true only when the hit lands. Defense halves into a flat reduction: 10 damage with
	/// defense 4 deals 8. The result is clamped at 0, yet a zero-damage hit still grants
	/// invincibility.
	/// </summary>
	public bool takeDamage(float amount){
		
		if(!invincible && !dead && !barrierActive){
		
			amount = Mathf.Clamp(amount - data.PlayerDefense/2.0f, 0, amount);
			data.playerCurrentHealth -= amount; 
			
			invincible = true;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			if(data.playerCurrentHealth <= 0) {
				Debug.Log("You Died");
				dead = true;
				gameObject.GetComponent<Animator>().SetTrigger("Dead");				
				// Stops Update from handling any further input after death.
				paused = true;
				
				// last: remove satellites
				GameObject[] sats = GameObject.FindGameObjectsWithTag("Satellite");
				foreach(GameObject s in sats){
					Destroy(s);
				}
				fadeScreen();
			}
			// and you've got some invinci fraaaames
			StartCoroutine("invinceTimer");
			
			// oh and there's howling!!!
			GameObject.Find("playerHit").GetComponent<AudioSource>().Play();
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fades to black toward the "GameOver" scene.
	/// </summary>
	private void fadeScreen(){
		CameraFade fader = GameObject.Find("CameraFade").GetComponent<CameraFade>();
		fader.customFade(Color.clear,Color.black,"GameOver",true);
	}
	
	IEnumerator destroyEnemies(){
		yield return new WaitForSeconds(3.2f);
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies){
			Destroy(enemy);
		}
	}

	/// <summary>
	/// Ends the post-hit window after data.InvinceTimer seconds and restores full opacity.
	/// </summary>
	IEnumerator invinceTimer(){
		yield return new WaitForSeconds(data.InvinceTimer);
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		Debug.Log("Invincibility expired");
		invincible = false;
	}
	// not stacking
	IEnumerator barrierTimer(){
		// Lasts 0.25 s per Barrier rank, e.g. rank 2 gives 0.5 s.
		yield return new WaitForSeconds(data.upgrades["Barrier"].currentRank * 0.25f);
		barrier.SetActive(false);
		barrierActive = false;
		canBarrier = false;
		// canBarrier stays false through the 10-second cooldown that follows.
		StartCoroutine("barrierResetTimer");
	}
	
	IEnumerator barrierResetTimer(){
		yield return new WaitForSeconds(10f);
		canBarrier = true;
	}
	
	public void addXP(int amount){
		data.playerCurrentXP += amount;
		data.totalXP += amount;
		// Compares the running total, not current XP, and levels up at most once per call.
		if(data.totalXP >= data.playerNextLevelXP){
			data.playerLevelUp();
		}
	}
	
	public void addGold(int amount){
		// Each Gold rank adds 20%; the cast truncates, so 3 gold at rank 1 gives (int)3.6 = 3.
		data.playerCurrentGold += (int)(amount * (1f + data.upgrades["Gold"].currentRank / 5f));
		data.totalGold += (int)(amount * (1f + data.upgrades["Gold"].currentRank / 5f));
		GameObject.Find("moneyGet").GetComponent<AudioSource>().Play();
	}
}
