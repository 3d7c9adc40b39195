// The scenes that the game loads by name, built from its own classes with the values the
// scene files would hold. Art is blank placeholder sprites: the first letter of a sprite's name
// stands for it in the text picture.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Host loads a scene by exact name, so names used elsewhere must match including case ("Boss1"
	/// but "stage1"). An unregistered name only logs an error and builds nothing.
	/// </summary>
	public static void register()
	{
		Host.Register("mainMenu", mainMenu);
		Host.Register("stage1", stage1);
		Host.Register("shooterStage", shooterStage);
		Host.Register("Boss1", boss1);
		Host.Register("GameOver", gameOver);
	}

	/// <summary>
	/// Picture draws larger z first and lets smaller z overwrite it, so a lower z sits on top.
	/// </summary>
	static GameObject make(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Picture shows only the first letter of the name.
	/// </summary>
	static Sprite art(string name)
	{
		return new Sprite { name = name };
	}

	static SpriteRenderer draw(GameObject o, string sprite)
	{
		SpriteRenderer r = o.AddComponent<SpriteRenderer>();
		r.sprite = art(sprite);
		return r;
	}

	/// <summary>
	/// The behaviour is added last and returned so the caller can set its fields. Host runs Start
	/// lazily in the next frame, so those fields are in place by then.
	/// </summary>
	static T collide<T>(GameObject o, string tag, float radius, string sprite) where T : Component
	{
		o.tag = tag;
		o.AddComponent<Collider>().radius = radius;
		draw(o, sprite);
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Enemy finds "CameraFade" by name and shooter finds "Main Camera" by name, so these names
	/// must stay.
	/// </summary>
	static void camera()
	{
		make("Main Camera").AddComponent<Camera>();
		make("CameraFade").AddComponent<CameraFade>();
		make("BGM").AddComponent<AudioSource>();
	}

	static void mainMenu()
	{
		camera();
		make("MainMenu").AddComponent<MainMenu>().visible = true;
	}

	static void stageInit()
	{
		StageInit init = make("StageInit").AddComponent<StageInit>();
		(init.defaultData = Host.Prefab("GameInfo")).AddComponent<GameInfo>();
		(init.interfaceData = Host.Prefab("Interface")).AddComponent<Interface>();
		(init.upgradeTreeData = Host.Prefab("UpgradeTree")).AddComponent<UpgradeTree>();
		ShopUI shop = (init.shopUIData = Host.Prefab("ShopUI")).AddComponent<ShopUI>();
		shop.hp1Cost = 5;
		shop.hp10Cost = 40;
		shop.bombCost = 30;
	}

	/// <summary>
	/// Each cell shows "?" until it is revealed.
	/// </summary>
	static GameObject cell(string name, string revealed)
	{
		GameObject o = Host.Prefab(name);
		cellGraphic g = o.AddComponent<cellGraphic>();
		g.hidden = art("?");
		g.revealed = art(revealed);
		g.blocked = art("#");
		draw(o, "?");
		return o;
	}

	static void stage1()
	{
		camera();
		stageInit();
		levelGrid grid = make("levelGrid").AddComponent<levelGrid>();
		grid.gridSize = 1;
		grid.gridDimension = new Vector2(12, 5);
		grid.gridOffset = new Vector2(-6, -2);
		grid.baseDifficulty = 1;
		grid.enemyRange = new Vector2(8, 12);
		grid.turnsToBlockedColumn = 5;
		grid.enemyCell = cell("enemyCell", "Enemy");
		grid.shopCell = cell("shopCell", "Shop");
		grid.bossCell = cell("bossCell", "Boss");
		grid.emptyCell = cell("emptyCell", ".");
		draw(make("playerIcon"), "Player");
		// z −2 keeps the cursor drawn above the cells at z 0.
		draw(make("Cursor", 0, 0, -2), "Cursor").gameObject.AddComponent<Cursor>();
		make("PauseMenu").AddComponent<PauseMenu>();
	}

	// what shooterStage and Boss1 share: the camera, the player and its sounds
	static void shooter()
	{
		camera();
		// enemyBullet destroys itself on leaving a "MainCamera" collider. Host tests overlap as
		// flat distance ≤ sum of radii, so a 0.1 bullet leaves once more than 12.1 from the
		// camera.
		GameObject view = GameObject.Find("Main Camera");
		view.tag = "MainCamera";
		view.AddComponent<Collider>().radius = 12;
		stageInit();

		GameObject bullet = Host.Prefab("playerBullet");
		playerBullet shot = collide<playerBullet>(bullet, "Untagged", 0.1f, "-");
		shot.velocity = new Vector2(15, 0);
		GameObject sat = Host.Prefab("sat");
		collide<PlayerSat>(sat, "Satellite", 0.1f, "sat").bullet = shot;
		GameObject bomb = Host.Prefab("bomb");
		draw(bomb, "o");
		bomb.AddComponent<Bomb>();

		// Boss and PlayerSat find the player by the name "Player", so it must not change.
		GameObject player = make("Player", -7, 0);
		player.AddComponent<Animator>();
		playerController controller = collide<playerController>(player, "Player", 0.4f, "Player");
		controller.bullet = shot;
		controller.bomb = bomb;
		controller.sat = sat;
		controller.shotOffset = new Vector3(0.5f, 0, 0);

		make("barrier");
		make("playerFire").AddComponent<AudioSource>();
		make("playerHit").AddComponent<AudioSource>();
		make("bulletHit").AddComponent<AudioSource>();
		make("moneyGet").AddComponent<AudioSource>();
		// z 10 keeps the background under every sprite in Picture.
		GameObject background = make("background", 0, 0, 10);
		background.AddComponent<Renderer>();
		background.AddComponent<scrolingBG>();
		make("PauseMenu").AddComponent<PauseMenu>();
	}

	static void shooterStage()
	{
		shooter();
		// Enemy returns to the map once every "Enemy"-tagged object is dead, so these three are
		// the whole wave.
		collide<Enemy>(make("Enemy", 6, 3), "Enemy", 0.5f, "Enemy");
		collide<Enemy>(make("Enemy", 8, 0), "Enemy", 0.5f, "Enemy");
		collide<Enemy>(make("Enemy", 6, -3), "Enemy", 0.5f, "Enemy");
	}

	static void boss1()
	{
		shooter();
		// "Untagged" keeps this bullet out of the checks for "Player" tags in Enemy and Boss.
		enemyBullet shot = collide<enemyBullet>(Host.Prefab("enemyBullet"), "Untagged", 0.1f, "*");
		collide<Boss>(make("Boss", 7, 0), "Boss", 1.5f, "Boss").bullet = shot;
		GameObject win = make("Win", 0, 0, -5);
		// A disabled renderer is skipped by Picture, so the Win sprite stays hidden until
		// something enables it.
		draw(win, "Win").enabled = false;
		win.AddComponent<GUIText>();
		win.AddComponent<Win>();
		// Disabled, it gets no Start, Update or OnGUI from Host.run.
		make("WinMenu").AddComponent<WinMenu>().enabled = false;
	}

	static void gameOver()
	{
		camera();
		make("GameOver").AddComponent<GameOver>();
	}
}
