/*
 * Plays the game through the Host stub as the example program does: it starts scenes, runs frames,
 * presses buttons and clicks GUI text, then reads GameInfo and the other components in the live
 * scene. newMap, step, fireUntil and battle wrap the common moves. Host keeps its objects in
 * static lists, so every test starts its own scene and the assembly turns off parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes of example/ as a player would, and reads what the game computed.
public class GameTests
{
	/// <summary>
	/// The lookup runs again on every use, so after a scene change it finds the GameInfo now
	/// present, or null once none is left.
	/// </summary>
	static GameInfo info { get { return Object.FindObjectOfType<GameInfo>(); } }

	static T find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}

	static GameInfo.Upgrade rank(string upgrade)
	{
		return info.upgrades[upgrade];
	}

	static void click(string text)
	{
		Host.Click(text);
		Host.Frame();
	}

	static GameObject[] clones(string prefab)
	{
		// A clone keeps the original's tag and gets its name plus "(Clone)", so this counts the
		// untagged copies of one prefab.
		return GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == prefab + "(Clone)").ToArray();
	}

	// a new run on the map, with plain cells in its first three columns so that a test places what the player meets
	static void newMap()
	{
		Scenes.register();
		Host.Start("stage1");
		Host.Frame();
		for (int x = 0; x < 3; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				info.grid[x][y] = new GridCell();
			}
		}
	}

	// the cursor by dx, dy, then Fire1
	static void step(int dx, int dy)
	{
		if (dx != 0)
		{
			Host.Press("Horizontal", dx);
		}
		if (dy != 0)
		{
			Host.Press("Vertical", dy);
		}
		Host.Press("Fire1");
	}

	// Fire1 held for five seconds at most, until done
	static void fireUntil(System.Func<bool> done)
	{
		Host.Hold("Fire1");
		// done is checked before each frame, so a condition that is already true holds no frame at
		// all; the callers assert afterwards to catch the cap.
		for (int i = 0; i < 300 && !done(); i++)
		{
			Host.Frame();
		}
		Host.Release("Fire1");
	}

	static playerController battle(string scene)
	{
		Scenes.register();
		Host.Start(scene);
		// This is set before any frame runs, so the behaviours' Start in the first frame already
		// sees difficulty 1.
		info.currentLevelDifficulty = 1;
		return find<playerController>();
	}

	[Fact]
	public void MainMenuStartsTheGameAndQuits()
	{
		Scenes.register();
		Host.Start("mainMenu");
		Host.Frame();
		click("Start Game");
		Assert.Equal("stage1", Application.loadedLevelName);
		Assert.NotNull(info);
		Assert.NotNull(find<Interface>());
		Assert.NotNull(find<UpgradeTree>());
		Assert.NotNull(find<ShopUI>());

		Host.Start("mainMenu");
		click("Quit Game");
		Assert.True(Host.Ended);

		// the host program answers a wait without seconds with its commands, and plays on
		System.Console.SetIn(new System.IO.StringReader("wait\nclick Start Game\n"));
		System.Console.SetOut(System.IO.TextWriter.Null);
		// Runs the example program's top-level code: "wait" without a number fails to parse and
		// prints the help, "click Start Game" loads stage1, and the end of input stops the loop.
		typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		Assert.Equal("stage1", Application.loadedLevelName);
	}

	[Fact]
	public void ANewMapHasTheBossColumnShopsAndEnemies()
	{
		Scenes.register();
		Host.Start("stage1");
		Host.Frame();
		var cells = info.grid.SelectMany(column => column).ToList();
		Assert.All(info.grid[11], cell => Assert.Equal("boss", cell.type));
		Assert.Equal(4, cells.Count(cell => cell.type == "shop"));
		Assert.InRange(cells.Count(cell => cell.type == "enemy"), 8, 12);
		Assert.Equal("empty", info.grid[0][2].type);
		// Only columns 0 and 1, rows 1 to 3, start revealed.
		for (int x = 0; x < 12; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				Assert.Equal(x <= 1 && y >= 1 && y <= 3, info.grid[x][y].revealed);
			}
		}
	}

	[Fact]
	public void TheCursorStaysOnTheGridAndThePlayerMovesOnlyWithinReach()
	{
		newMap();
		Cursor cursor = find<Cursor>();
		Host.Press("Horizontal", -1);
		Assert.Equal(new Vector2(0, 2), cursor.position);
		// One right press and the step's right put the cursor at (2,2), two columns off, so the
		// player stays where it is; moving back to (1,2) and up to (1,3) is within reach, and the
		// player moves.
		Host.Press("Horizontal");
		step(1, 0);
		Assert.Equal(new Vector2(0, 2), info.playerLocation);
		Host.Press("Horizontal", -1);
		step(0, 1);
		Assert.Equal(new Vector2(1, 3), info.playerLocation);
		Assert.Equal(2, info.turns);
	}

	[Fact]
	public void EveryFiveTurnsAColumnIsBlockedAndSteppingOnItStartsABattle()
	{
		newMap();
		// From (0,2) the player goes to (1,2), (2,2), (1,2) and (2,2); the fifth turn blocks
		// column 0 only, and walking back onto (0,2) opens the battle.
		step(1, 0);
		step(1, 0);
		step(-1, 0);
		Assert.False(info.grid[0][0].cellBlocked);
		step(1, 0);
		Assert.Equal(5, info.turns);
		Assert.All(info.grid[0], cell => Assert.True(cell.cellBlocked));
		Assert.False(info.grid[1][0].cellBlocked);
		step(-1, 0);
		step(-1, 0);
		Assert.Equal("shooterStage", Application.loadedLevelName);
		Assert.Equal(2, info.currentLevelDifficulty);
		Assert.Equal("stage1", info.returnName);
	}

	[Fact]
	public void TheShopSellsHealthAndBombsForGold()
	{
		newMap();
		info.grid[1][2] = new ShopCell();
		step(1, 0);
		ShopUI shop = find<ShopUI>();
		Assert.True(shop.visible);
		info.playerCurrentGold = 100;
		click("Buy 1 HP - 5 Gold");
		// Health starts full here, so the buy costs nothing; at 50 health, the 1 HP and 10 HP buys
		// take 45 gold and bring health to 61.
		Assert.Equal(100, info.playerCurrentGold);
		info.playerCurrentHealth = 50;
		click("Buy 1 HP - 5 Gold");
		click("Buy 10 HP - 40 Gold");
		Assert.Equal(61, info.playerCurrentHealth);
		// This buy is refused even with 55 gold, with the bombs still as the run began.
		click("Buy Bomb - 30 Gold");
		Assert.Equal(55, info.playerCurrentGold);
		info.playerBombs = 1;
		// From one bomb, this buy brings 2 and leaves 25 gold, too little for the next bomb or for
		// the 10 HP.
		click("Buy Bomb - 30 Gold");
		click("Buy Bomb - 30 Gold");
		click("Buy 10 HP - 40 Gold");
		Assert.Equal(2, info.playerBombs);
		Assert.Equal(25, info.playerCurrentGold);
		Assert.Equal(61, info.playerCurrentHealth);
		click("Close");
		Assert.False(shop.visible);
	}

	[Fact]
	public void SkillPointsBuyRanksInTheUpgradeTree()
	{
		newMap();
		Host.Press("Upgrades");
		Assert.True(find<UpgradeTree>().visible);
		click("Shot Power");
		Assert.Equal(1, rank("Shot Power").currentRank);
		info.playerSkillPoints = 20;
		click("Satellite");
		// Satellite is refused with 20 points before the Shot Power clicks and bought after them.
		Assert.Equal(0, rank("Satellite").currentRank);
		for (int i = 0; i < 12; i++)
		{
			click("Shot Power");
		}
		click("Satellite");
		// Twelve clicks take Shot Power only from 1 to 10; 20 points ending at 10 fits one point
		// for each of those nine ranks and the Satellite rank.
		Assert.Equal(10, rank("Shot Power").currentRank);
		Assert.Equal(1, rank("Satellite").currentRank);
		Assert.Equal(10, info.playerSkillPoints);
		click("Bomb Quantity");
		click("HP Up");
		Assert.Equal(4, info.playerBombs);
		Assert.Equal(4, info.playerMaxBombs);
		Assert.Equal(110, info.playerCurrentHealth);
		Assert.Equal(110, info.PlayerMaxHealth);
	}

	[Fact]
	public void PauseShowsTheMenuThatResumesOrQuits()
	{
		newMap();
		PauseMenu menu = find<PauseMenu>();
		Host.Press("Pause");
		Assert.True(menu.visible);
		Host.Press("Pause");
		Assert.False(menu.visible);
		Host.Press("Pause");
		click("Resume");
		Assert.False(menu.visible);
		Host.Press("Pause");
		click("Quit to Main Menu");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Null(info);
	}

	[Fact]
	public void BeatingTheEnemiesPaysAndLeadsBackToTheMap()
	{
		newMap();
		// The grid object is kept to check later that the same map comes back; with difficulty
		// 1.2, each enemy is expected to start with 120 health.
		var grid = info.grid;
		info.grid[1][2] = new EnemyCell { difficulty = 1.2f };
		info.totalXP = 40;
		step(1, 0);
		Host.Wait(1);
		Assert.Equal("shooterStage", Application.loadedLevelName);
		// The scene loads at the end of a frame, so this frame gives its behaviours their Start
		// before the enemies are read.
		Host.Frame();
		GameObject player = GameObject.Find("Player");
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.All(enemies, e => Assert.Equal(120, e.GetComponent<Enemy>().health, 3));
		foreach (GameObject e in enemies)
		{
			player.transform.position = new Vector3(-7, e.transform.position.y, 0);
			fireUntil(() => e.GetComponent<Enemy>().state == EnemyState.DEAD);
		}
		// Starting from 40, the fight's XP brings the total to 100, which is expected to mean
		// level 2, one skill point and 300 XP needed for the next level.
		Assert.Equal(300, info.score);
		Assert.Equal(30, info.playerCurrentGold);
		Assert.Equal(100, info.totalXP);
		Assert.Equal(2, info.playerLevel);
		Assert.Equal(1, info.playerSkillPoints);
		Assert.Equal(300, info.playerNextLevelXP);
		Host.Wait(1);
		Assert.Equal("stage1", Application.loadedLevelName);
		Assert.Same(grid, info.grid);
		Assert.False(grid[1][2].cellActive);
	}

	[Fact]
	public void ShotBranchesAddBulletsAndFocusSlowsThePlayerAndFiresFaster()
	{
		playerController player = battle("shooterStage");
		rank("Shot Branches").currentRank = 2;
		rank("Focus").currentRank = 5;
		// With no frame run yet, this frame runs Start and fires once; Shot Branches at rank 2
		// gives three bullets for that one shot.
		Host.Hold("Fire1");
		Host.Frame();
		Host.Release("Fire1");
		Assert.Equal(3, clones("playerBullet").Length);
		Assert.Equal(1, info.shotsFired);

		Host.Hold("Focus");
		Host.Hold("Horizontal");
		// Wait runs while t < 10 Step - Step/2, which is exactly 10 frames; the expected x is 10
		// moves of 0.15, scaled by focusFactor, starting from -7.
		Host.Wait(10 * Host.Step);
		Assert.Equal(0.05f, info.playerFireRate, 4);
		Assert.Equal(-7 + 10 * 0.15f * player.focusFactor, player.transform.position.x, 3);
		Host.Release("Focus");
		Host.Frame();
		Assert.Equal(0.1f, info.playerFireRate, 4);
	}

	[Fact]
	public void BombsBarrierAndSatellites()
	{
		playerController player = battle("shooterStage");
		rank("Barrier").currentRank = 1;
		rank("Satellite").currentRank = 2;
		Host.Press("Fire2");
		Host.Press("Fire2");
		Assert.Equal(2, info.playerBombs);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.Equal(50, e.GetComponent<Enemy>().health, 3));

		Host.Press("Fire3");
		// With the barrier up, takeDamage reports false and takes no health; 0.3 s later a hit
		// lands, taking health from 100 to 90.
		Assert.False(player.takeDamage(10));
		Host.Wait(0.3f);
		Assert.True(player.takeDamage(10));
		Assert.Equal(90, info.playerCurrentHealth);

		GameObject[] sats = GameObject.FindGameObjectsWithTag("Satellite");
		Assert.Equal(2, sats.Length);
		Vector3 before = sats[0].transform.position;
		Host.Wait(1);
		Assert.NotEqual(before, sats[0].transform.position);
		Assert.Equal(1.5f, Vector2.Distance(sats[0].transform.position, player.transform.position), 3);
		Assert.NotEmpty(clones("playerBullet"));
	}

	[Fact]
	public void DefenseAndInvincibilityLessenDamageAndDeathEndsTheRun()
	{
		playerController player = battle("shooterStage");
		rank("Def Up").currentRank = 2;
		rank("Invincibility Time").currentRank = 2;
		Host.Frame();
		player.takeDamage(10);
		// With Def Up at rank 2, a 10-damage hit costs 8 health, from 100 down to 92.
		Assert.Equal(92, info.playerCurrentHealth);
		Host.Wait(1.4f);
		// 1.4 s after the hit the player is still invincible, and 0.2 s later no longer.
		Assert.False(player.takeDamage(10));
		Host.Wait(0.2f);
		info.score = 1234;
		info.playerCurrentHealth = 5;
		// At 5 health, a 10-damage hit kills; the GameOver scene comes within 4 s and shows the
		// score set just before.
		Assert.True(player.takeDamage(10));
		Assert.True(player.dead);
		Host.Wait(4);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Contains("Score: 1234", Host.Text);
		GameInfo old = info;
		click("Restart");
		Assert.Equal("stage1", Application.loadedLevelName);
		Assert.NotSame(old, info);
		Assert.Equal(0, info.score);
	}

	[Fact]
	public void TheBossHurtsThePlayerAndBeatingItWinsTheGame()
	{
		newMap();
		info.grid[1][2] = new BossCell();
		step(1, 0);
		Host.Wait(1);
		Assert.Equal("Boss1", Application.loadedLevelName);
		Host.Wait(7);
		Assert.True(info.playerCurrentHealth < 100);

		Boss boss = find<Boss>();
		rank("Shot Power").currentRank = 10;
		// Shot Power 10 speeds up the kill; the boss passes through DYING and then, about 1.1 s
		// later, reaches DEAD.
		fireUntil(() => boss.state == BossState.DYING);
		Assert.Equal(BossState.DYING, boss.state);
		Host.Wait(1.1f);
		Assert.Equal(BossState.DEAD, boss.state);
		Assert.True(GameObject.Find("Win").GetComponent<SpriteRenderer>().enabled);
		Assert.Null(find<Interface>());
		Assert.Contains("Score: 1000", Host.Text);
		click("Restart");
		Assert.Equal("stage1", Application.loadedLevelName);
		Assert.Equal(0, info.score);
	}
}
