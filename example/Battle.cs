// The Battle scene, built as its scene file would be. The scripts read hero_Id, map_Id and miss_Id from the saved values themselves.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static void Battle()
	{
		GameObject born = Make("HeroBorn", null, 0, 1, 0);
		// Tagged MainCamera because HpLineScript reaches GameDate through that tag when the hero's
		// health runs out, so GameDate has to stay on this object.
		GameObject camera = Make("MainCamera", null, 0, 13, -12, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMove>().heroBorn = born;
		camera.AddComponent<GameDate>();

		GameObject ground = Make("Ground", null, 0, -0.5f, 0, "Ground");
		ground.transform.localScale = new Vector3(400, 1, 400);
		ground.AddComponent<Collider>();
		GameObject house = Make("House", null, -10, 2, 10, "FangZi");
		house.transform.localScale = new Vector3(4, 4, 4);
		house.AddComponent<Collider>();

		// 预置体 (特效为空白占位)
		GameObject blowPart = Effect("BlowPart"), blowPart2 = Effect("BlowPart2");
		// Every shot is a prefab shared by all four heroes and gets the same two blast effects;
		// only the bomb falls under gravity, and the masses are 0.1 for the bullets, 1 for the
		// rocket and 2 for the bomb.
		GameObject bullet = Shot("Bullet_0", BulletControl.BulletType.Bullet_0, 0.1f, false, blowPart, blowPart2);
		GameObject particle = Shot("Bullet_fire", BulletControl.BulletType.Bullet_fire, 0.1f, false, blowPart, blowPart2);
		GameObject bomb = Shot("Bomb", BulletControl.BulletType.Bomb, 2, true, blowPart, blowPart2);
		GameObject rocket = Shot("Bullet_1", BulletControl.BulletType.Bullet_1, 1, false, blowPart, blowPart2);
		rocket.AddComponent<AudioSource>();
		GameObject fireSound = Effect("Sound_fireGo");
		fireSound.AddComponent<AudioSource>();
		fireSound.AddComponent<PlaySound>().timeWait = 5;
		GameObject flame = Effect("Flame"), flash = Effect("FireFlash"), boxPart = Effect("BoxPart"), coinPart = Effect("CoinPart");

		// There is one hero per hero id from 0 to 3, tagged player_0 to player_3 and set 3 apart
		// in x (-30, -27, -24, -21) at z -60. FireButton and GameDate pick the played hero by the
		// tag built from the saved hero_Id, so hero_Id 2 controls Hero_2 at x -24.
		for (int i = 0; i < 4; i++)
		{
			GameObject hero = Make("Hero_" + i, null, -30 + 3 * i, 1, -60, "player_" + i);
			hero.AddComponent<SphereCollider>().radius = 1;
			hero.AddComponent<Animator>();
			PlayerControl control = hero.AddComponent<PlayerControl>();
			control.Gun = Make("Gun", hero, 0.3f, 1.2f, 0.5f);
			control.Gun.AddComponent<Renderer>();
			control.Rocket = Make("Rocket", hero, 0.3f, 1.2f, 0.5f);
			control.Rocket.AddComponent<Renderer>();
			// The PlayerControl fields take these objects as they stand: Bullet_1 gets the
			// Bullet_fire shot, Bullet_fire gets the Flame effect and BigBullet gets the Bullet_1
			// shot.
			control.Bullet = bullet;
			control.Bullet_1 = particle;
			control.Bullet_fire = flame;
			control.Bomb = bomb;
			control.BigBullet = rocket;
			control.blowPart = flash;
			control.Sound_fireGo = fireSound;
			// The super tank is a 3 by 2 by 4 child with its own gun tower, and it starts
			// inactive, so Engine.Load skips it when it wakes the scene.
			control.superTank = Make("SuperTank", hero, 0, 0, 0, "SuperTank");
			control.superTank.transform.localScale = new Vector3(3, 2, 4);
			control.superTank.AddComponent<Collider>();
			control.superTankGunTower = Make("SuperTankGunTower", control.superTank, 0, 0.5f, 0);
			control.superTank.SetActive(false);
			control.heroCamera = Make("HeroCamera", hero, -0.47f, 1.52f, -0.17f);
			// Depth -2 is below the main camera's unset depth of 0, so in Unity the main camera
			// draws over this view.
			control.heroCamera.AddComponent<Camera>().depth = -2;
			PlayerTouchCollider touch = hero.AddComponent<PlayerTouchCollider>();
			touch.boxPart = boxPart;
			touch.boxPartCoin = coinPart;
			GameObject see = Make("PlayerSeeCollider", hero);
			// The hero's sight trigger has radius 12, against 15 for an enemy's sight trigger in
			// Enemy.
			Trigger(see, 12);
			see.AddComponent<PlayerSeeCollider>().player = hero;
			GameObject speak = Make("PlayerSpeak", hero);
			PlayerSpeak voices = speak.AddComponent<PlayerSpeak>();
			voices.voice = new GameObject[4];
			for (int v = 0; v < 4; v++) (voices.voice[v] = Make("Voice_" + v, speak)).AddComponent<AudioSource>();
		}

		// 界面
		GameObject canvas = Make("Canvas", null, 640, 360);
		// The canvas sits at (640, 360), so the aiming cross at (-490, -210) and the fire panel at
		// (490, -210) mirror each other about it.
		Make("Cross", Make("CrossKuang", canvas, -490, -210)).AddComponent<CrossMove>();
		GameObject firePanel = Make("FirePanel", canvas, 490, -210);
		// The plain fire button has unlimited ammo (-1, never counted down) and fires on every
		// fifth physics step while held.
		Button("FireButton", firePanel, 0, "Untagged", 0, -1, 5);
		// Starts at x 2000 with zero scale, out of sight, and calls SuperFire instead of Fire.
		FireButton superfire = Button("SuperfireButton", canvas, 2000, "Untagged", 0, -1, 25);
		superfire.superFire = true;
		superfire.transform.localScale = new Vector3(0, 0, 1);
		// These three buttons start with 0 ammo, so FireButton does nothing for them until
		// AddFireNum raises the count. They sit 150 apart, to the left of the plain fire button.
		Button("MedicalButton", firePanel, -150, "fireButton_1", 1, 0, 25);
		Button("BombButton", firePanel, -300, "fireButton_2", 2, 0, 25);
		Button("RocketButton", firePanel, -450, "fireButton_3", 3, 0, 25);
		Make("RadarSuper", canvas, 500, 250).transform.localScale = new Vector3(0, 0, 1);
		Make("ImageSuperStar", canvas, 0, 250).transform.localScale = new Vector3(0, 0, 1);
		// hpMax is set right after AddComponent. This works because Engine.Load wakes scripts only
		// after the whole scene is built, so HpLineScript.Awake copies 100 into hp.
		Make("HpLine", canvas, -400, 320, 0, "HpLine").AddComponent<HpLineScript>().hpMax = 100;
		GameObject npcHeadView = Make("NpcHead", canvas, 0, 520);
		NpcHead npcHead = npcHeadView.AddComponent<NpcHead>();
		npcHead.hpLine = new GameObject[10];
		for (int i = 0; i < 10; i++) (npcHead.hpLine[i] = Make("BossLine_" + i, npcHeadView)).AddComponent<Image>();
		npcHead.lineNumText = MakeText("BossLineNum", npcHeadView);
		GameObject missPanel = Make("MissPanel", canvas, 500, 300);
		MissDate missDate = missPanel.AddComponent<MissDate>();
		missDate.missNameText = MakeText("MissName", missPanel);
		missDate.missNameDate = MakeText("MissNum", missPanel);
		missDate.missTimeDate = MakeText("MissTime", missPanel);
		missDate.missText = MakeText("MissText", missPanel);

		// 敌人: 各一种类型, NPC_0为目标人物, NPC_4为头目, NPC_5为精英
		GameObject diePart = Effect("NpcDiePart");
		// A single coin prefab, with a solid 0.3 sphere and a 0.5 trigger, is handed to every
		// enemy as its npcCoin.
		GameObject coin = Engine.Asset(Make("Coin", null, 0, 0, 0, "Prop_coin"));
		coin.AddComponent<Rigidbody>();
		coin.AddComponent<SphereCollider>().radius = 0.3f;
		Trigger(coin, 0.5f);
		coin.AddComponent<PropControl>();
		// There is one enemy of each listed type, all at z 30 and set 60 apart in x from -120 to
		// 180. NPC_0 alone has targerIf set and no bullet prefab.
		Enemy(NpcControl.NpcType.NPC_0, NpcControl.NpcLev.common, true, 0, null, diePart, coin);
		Enemy(NpcControl.NpcType.NPC_1, NpcControl.NpcLev.common, false, 60, NpcShot(BulletNpcControl.BulletType.Bullet_Npc_1, blowPart), diePart, coin);
		Enemy(NpcControl.NpcType.NPC_3, NpcControl.NpcLev.common, false, 120, NpcShot(BulletNpcControl.BulletType.Bullet_Npc_3, blowPart), diePart, coin);
		Enemy(NpcControl.NpcType.NPC_4, NpcControl.NpcLev.boss, false, -60, NpcShot(BulletNpcControl.BulletType.Bullet_Npc_4, blowPart), diePart, coin);
		Enemy(NpcControl.NpcType.NPC_5, NpcControl.NpcLev.elite, false, -120, NpcShot(BulletNpcControl.BulletType.Bullet_Npc_5, blowPart), diePart, coin);
		Enemy(NpcControl.NpcType.NPC_6, NpcControl.NpcLev.common, false, 180, NpcShot(BulletNpcControl.BulletType.Bullet_Npc_6, blowPart), diePart, coin);

		// 道具箱: 每种两个
		for (int i = 0; i < 6; i++)
		{
			// Integer division gives two boxes per tag: i 0 and 1 make Prop_1, 2 and 3 make
			// Prop_2, and 4 and 5 make Prop_3, placed at x -30 to -10 in steps of 4.
			string tag = "Prop_" + (i / 2 + 1);
			GameObject box = Make(tag, null, -30 + 4 * i, 1, -20, tag);
			Trigger(box, 0.5f);
			box.AddComponent<PropControl>();
		}
	}

	/// <summary>
	/// Builds the object and flags it through Engine.Asset as a prefab rather than a scene object.
	/// </summary>
	static GameObject Effect(string name)
	{
		return Engine.Asset(Make(name));
	}

	static void Trigger(GameObject go, float radius)
	{
		SphereCollider range = go.AddComponent<SphereCollider>();
		range.isTrigger = true;
		range.radius = radius;
	}

	// 子弹预置体: 刚体和触发球
	static GameObject Projectile(string name, float mass, bool gravity, float radius)
	{
		GameObject go = Effect(name);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.useGravity = gravity;
		Trigger(go, radius);
		return go;
	}

	static GameObject Shot(string name, BulletControl.BulletType type, float mass, bool gravity, GameObject blowPart, GameObject blowPart2)
	{
		GameObject go = Projectile(name, mass, gravity, 0.2f);
		BulletControl control = go.AddComponent<BulletControl>();
		control.bulletType = type;
		control.blowPart = blowPart;
		control.blowPart2 = blowPart2;
		return go;
	}

	/// <summary>
	/// Builds an enemy shot prefab named after its type, for example Bullet_Npc_4, with mass 0.2,
	/// no gravity and a 0.3 trigger.
	/// </summary>
	static GameObject NpcShot(BulletNpcControl.BulletType type, GameObject blowPart)
	{
		GameObject go = Projectile(type.ToString(), 0.2f, false, 0.3f);
		BulletNpcControl control = go.AddComponent<BulletNpcControl>();
		control.bulletType = type;
		control.blowPart = blowPart;
		return go;
	}

	static FireButton Button(string name, GameObject parent, float x, string tag, int fireId, int fireNum, int fireWait)
	{
		GameObject go = Make(name, parent, x, 0, 0, tag);
		FireButton button = go.AddComponent<FireButton>();
		button.fireId = fireId;
		button.fireNum = fireNum;
		button.fireWait = fireWait;
		// The count text starts empty for unlimited ammo (-1) and as "0" otherwise, which matches
		// the counts passed in this scene.
		button.fireNumText = MakeText(name + "Num", go, fireNum < 0 ? "" : "0");
		return button;
	}

	static void Enemy(NpcControl.NpcType type, NpcControl.NpcLev lev, bool targerIf, float x, GameObject bulletNpc, GameObject diePart, GameObject coin)
	{
		GameObject npc = Make(type.ToString(), null, x, 1, 30, type.ToString());
		npc.AddComponent<SphereCollider>().radius = 1.5f;
		NpcControl control = npc.AddComponent<NpcControl>();
		control.npcType = type;
		control.npcLev = lev;
		control.targerIf = targerIf;
		control.Bullet_Npc = bulletNpc;
		control.npcDiePart = diePart;
		control.npcCoin = coin;
		control.GunTower = Make("GunTower", npc, 0, 0.5f, 0);
		GameObject see = Make("NpcSeeCollider", npc);
		Trigger(see, 15);
		see.AddComponent<NpcSeeCollider>().thisNpc = npc;
	}
}
