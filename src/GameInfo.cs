/*
 * Holds the run's shared state (map, player stats, progress and upgrade ranks) on an object kept
 * across scene loads. Derived stats are recomputed from the ranks on every read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour {
	public class Upgrade {
		public int currentRank;
		public int maxRanks;

		public Upgrade(int maxRanks, int currentRank = 0) {
			this.maxRanks = maxRanks;
			this.currentRank = currentRank;
		}
	}

	// map
	public List<List<GridCell>> grid;
	public Vector2 playerLocation = new Vector2(0, 2);
	public int turns;
	public string returnName;
	public float currentLevelDifficulty;

	// player
	public float playerCurrentHealth = 100;
	public int playerBombs = 3;
	public float playerBombPower = 5;
	public float playerFireRate = 0.1f; // seconds between shots

	// progress
	public int score;
	public int playerCurrentGold;
	public int totalGold;
	public int playerCurrentXP;
	public int totalXP;
	public int shotsFired;
	public int playerSkillPoints = 0;
	public int playerLevel = 1;
	public int playerNextLevelXP = 100; // total XP of the next level

	/// <summary>
	/// Other scripts look these keys up by exact string, for example "Drain" and "Sat Power", so
	/// renaming one makes those lookups throw KeyNotFoundException. Shot Power starts at rank 1 of
	/// 10.
	/// </summary>
	public Dictionary<string, Upgrade> upgrades = new Dictionary<string, Upgrade> {
		{"Shot Power", new Upgrade(10, 1)}, {"Satellite", new Upgrade(3)}, {"Bomb Quantity", new Upgrade(5)},
		{"Shot Branches", new Upgrade(4)}, {"Sat Power", new Upgrade(5)}, {"Sat Fire Rate", new Upgrade(5)},
		{"HP Up", new Upgrade(10)}, {"Barrier", new Upgrade(4)}, {"Def Up", new Upgrade(5)},
		{"Invincibility Time", new Upgrade(5)}, {"Drain", new Upgrade(10)},
		{"Gold", new Upgrade(5)}, {"Movement", new Upgrade(5)}, {"Focus", new Upgrade(5)}, {"Gold Magnet", new Upgrade(3)}
	};

	/// <summary>
	/// With HP Up at rank 3, max health is 130. With Movement at rank 5, speed is 0.15 + 0.15 =
	/// 0.30.
	/// </summary>
	public int PlayerMaxHealth { get { return 100 + 10 * upgrades["HP Up"].currentRank; } }
	public int playerMaxBombs { get { return 3 + upgrades["Bomb Quantity"].currentRank; } }
	public float PlayerSpeed { get { return 0.15f + 0.03f * upgrades["Movement"].currentRank; } }
	public float PlayerDefense { get { return 2 * upgrades["Def Up"].currentRank; } }
	public float InvinceTimer { get { return 1 + 0.25f * upgrades["Invincibility Time"].currentRank; } }

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	public void playerLevelUp() {
		playerLevel++;
		playerSkillPoints++;
		// The threshold is cumulative: starting from 100, reaching level 2 adds 200 (giving 300)
		// and reaching level 3 adds 300 (giving 600).
		playerNextLevelXP += 100 * playerLevel;
	}
}
