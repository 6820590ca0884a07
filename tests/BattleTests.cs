// The Battle scene, driven by typed commands; the rules the battle jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test begins with Battle, which loads the scene anew from the save it is given. A test that
/// calls Battle a second time starts over from that point.
/// </summary>
public class BattleTests
{
	// 首次存档 (hero_Id 2, 攻击10, 速度10, 装备1级), 再载入战斗并运行第一步
	static void Battle(params string[] prefs)
	{
		Fresh(prefs);
		Run("load Battle", "step 1");
	}

	/// <summary>
	/// The height of 1 matches the hero's born position (0, 1, 0), so the hero is moved only across
	/// the ground. The rotation is kept. The transform is returned so a caller can hold on to it.
	/// </summary>
	static Transform Place(string name, float x, float z)
	{
		Transform t = Find(name).transform;
		t.position = new Vector3(x, 1, z);
		return t;
	}

	/// <summary>
	/// This goes through the stub's FindObjectsOfType, which returns components only from objects
	/// that are in the scene and active in the hierarchy. Destroyed shots and prefab assets are
	/// therefore never counted, and results come in the order the objects were created.
	/// </summary>
	static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

	[Fact]
	public void ChosenHeroAloneStaysAtHeroBornTaggedPlayerAndTheCameraFollowsUntilPaused()
	{
		// Only the chosen hero is found, and it carries the Player tag.
		Battle("hero_Id 1");
		Assert.Null(Find("Hero_0"));
		Assert.Null(Find("Hero_2"));
		Assert.Null(Find("Hero_3"));
		Assert.Equal("Player", Find("Hero_1").tag);
		Assert.Equal(new Vector3(0, 1, 0), Find("Hero_1").transform.position);
		Place("Hero_1", 5, 20);
		Run("step 1");
		// The camera keeps the hero's x and sits 12 above and 12 behind it: a hero at (5, 1, 20)
		// puts the camera at (5, 13, 8).
		Assert.Equal(new Vector3(5, 13, 8), Find("MainCamera").transform.position);
		// Once paused, the camera stays at x 5 even after the hero moves to x 9.
		Run("send MainCamera setPause true");
		Place("Hero_1", 9, 20);
		Run("step 1");
		Assert.Equal(5, Find("MainCamera").transform.position.x);
	}

	[Fact]
	public void TouchStickRunsTheHeroTowardTheDragAndLetsGo()
	{
		Battle();
		Transform hero = Find("Hero_2").transform, knob = Find("Cross").transform, pad = Find("CrossKuang").transform;
		// A drag that starts at x 600 leaves the hero at its born place. The stick below only
		// answers the touch that starts at x 160.
		Run("touch began 600 150", "step 1", "touch moved 600 250", "step 5", "touch ended 600 250", "step 1");
		Assert.Equal(new Vector3(0, 1, 0), hero.position);
		Run("touch began 160 150", "step 1", "touch moved 160 250", "step 10");
		// The pad jumps to where the touch began. The hero moves 0.18 a step, so 10 steps give z
		// 1.8.
		Assert.Equal(new Vector3(160, 150, 0), pad.position);
		Assert.Equal(10 * 0.18f, hero.position.z, 3);
		Assert.True(Get<Animator>("Hero_2").GetBool("run"));
		// A drag to the right turns the hero to 90°. Its z stays at 1.8 because it now runs along
		// x.
		Run("touch moved 260 150", "step 3");
		Assert.Equal(90, hero.eulerAngles.y, 1);
		Assert.Equal(10 * 0.18f, hero.position.z, 3);
		// An offset of 20 from the pad stops the run, and the knob sits at that offset.
		Run("touch moved 180 150", "step 5");
		Assert.False(Get<Animator>("Hero_2").GetBool("run"));
		Assert.Equal(new Vector3(20, 0, 0), knob.localPosition);
		float x = hero.position.x;
		// An offset of 300 lets the stick go. The knob returns to the centre and the hero no
		// longer moves, but the pad stays where it was until the touch ends.
		Run("touch moved 460 150", "step 5");
		Assert.Equal(x, hero.position.x);
		Assert.Equal(new Vector3(0, 0, 0), knob.localPosition);
		Assert.Equal(new Vector3(160, 150, 0), pad.position);
		Run("touch ended 460 150", "step 1");
		// On release, the pad goes back to its resting local position.
		Assert.Equal(new Vector3(-490, -210, 0), pad.localPosition);
	}

	[Fact]
	public void HeldFireButtonsShootEveryFewStepsAndCountedOnesStopAtZero()
	{
		Battle();
		// Holding the button for 11 steps gives 3 normal bullets. After release, 20 steps are
		// enough for all of them to be gone.
		Run("send FireButton setDowning true", "step 11");
		Assert.Equal(3, All<BulletControl>().Count(b => b.bulletType == BulletControl.BulletType.Bullet_0));
		Run("send FireButton setDowning false", "step 20");
		Assert.Empty(All<BulletControl>());

		// The rocket count starts at 2 and drops by one for each rocket fired. After 51 more steps
		// it reads 0 and the fired rocket has ended.
		Run("send RocketButton AddFireNum 2");
		Assert.Equal("2", Text("RocketButtonNum"));
		Run("send RocketButton setDowning true", "step 1");
		Assert.Equal("1", Text("RocketButtonNum"));
		Assert.Single(All<BulletControl>(), b => b.bulletType == BulletControl.BulletType.Bullet_1);
		Run("step 51");
		Assert.Equal("0", Text("RocketButtonNum"));
		Assert.Empty(All<BulletControl>());

		Run("send Hero_2 Fire 4", "send Hero_2 FireFire", "send Hero_2 SoundFire");
		Assert.Single(All<BulletControl>(), b => b.bulletType == BulletControl.BulletType.Bullet_fire);
		// The flame appears at the hero's local point (0.3, 1.4, 1.3), and the firing sound is
		// parented to the hero.
		Assert.Equal(Find("Hero_2").transform.TransformPoint(new Vector3(0.3f, 1.4f, 1.3f)), Find("Flame(Clone)").transform.position);
		Assert.Equal("Hero_2", Find("Sound_fireGo(Clone)").transform.parent.name);
	}

	[Fact]
	public void SuperTankShowsMovesTheHudFiresAndEndsByItselfAfter1500Steps()
	{
		Battle();
		// Turning on super mode shows the tank and moves the hero camera to depth 3. It also moves
		// FirePanel to x 1500 and shows the super fire button and its radar.
		Run("send Hero_2 setSuperMode true");
		Assert.NotNull(Find("SuperTank"));
		Assert.Equal(new Vector3(0, 4.68f, -5.43f), Find("HeroCamera").transform.localPosition);
		Assert.Equal(3, Get<Camera>("HeroCamera").depth);
		Assert.Equal(1500, Find("FirePanel").transform.localPosition.x);
		Assert.Equal(new Vector3(1, 1, 1), Find("SuperfireButton").transform.localScale);
		Assert.Equal(new Vector3(1, 1, 1), Find("RadarSuper").transform.localScale);
		Run("send SuperfireButton setDowning true", "step 1");
		// The super rocket falls under gravity, and its sound has not started on the step it is
		// fired.
		BulletControl rocket = All<BulletControl>().Single();
		Assert.True(rocket.GetComponent<Rigidbody>().useGravity);
		Assert.False(rocket.GetComponent<AudioSource>().isPlaying);
		// The tank survives 1 + 1498 = 1499 steps and is gone on step 1500. The button is then
		// hidden at scale (0, 0, 1) and the camera drops to depth -2.
		Run("step 1498");
		Assert.NotNull(Find("SuperTank"));
		Run("step 1");
		Assert.Null(Find("SuperTank"));
		Assert.Equal(new Vector3(0, 0, 1), Find("SuperfireButton").transform.localScale);
		Assert.Equal(-2, Get<Camera>("HeroCamera").depth);
		Run("step 60");
		Assert.Empty(All<BulletControl>());
	}

	[Fact]
	public void SuperTankTurretTurnsToATargetAcrossNorthAndToOneSeenBeforeTheModeStarts()
	{
		Battle();
		Run("send Hero_2 setSuperMode true");
		Transform tower = Find("SuperTankGunTower").transform;
		// The hero faces 350°. Because eulerAngles.y is reported in 0..360, a turret that turns
		// across north should land between 352 and 356, not near 0 or at a large angle.
		Find("Hero_2").transform.eulerAngles = new Vector3(0, 350, 0);
		Place("Hero_2", -1.5f, 21.5f);
		Run("step 5");
		Assert.InRange(tower.eulerAngles.y, 352, 356);

		Battle();
		Place("Hero_2", -1.5f, 21.5f);
		// Here the target is seen 3 steps before the mode starts. The new turret must still turn
		// toward it once the hero moves to x -4.
		Run("step 3", "send Hero_2 setSuperMode true");
		tower = Find("SuperTankGunTower").transform;
		Place("Hero_2", -4, 21.5f);
		Run("step 10");
		Assert.True(tower.eulerAngles.y > 15);
	}

	[Fact]
	public void ShotsTakeTheChosenHerosAttackTimesWeaponFactorAndLevel()
	{
		// Hero 0 with attack 20 and the given equipment levels is chosen. The first lines of that
		// test place it where the boss NPC_4 sees it (tag seeNpc).
		Battle("hero_Id 0", "hero_0_Ap 20", "equipLev_0 3", "equipLev_2 2", "equipLev_3 1", "equipLev_4 2");
		Place("Hero_0", -60, 20);
		Run("step 2");
		Assert.Equal("seeNpc", Find("NPC_4").tag);
		PlayerControl hero = Get<PlayerControl>("Hero_0");
		Vector3 boss = Find("NPC_4").transform.position;
		// Each shot is spawned on the boss, so it hits on the next step. The log must show the
		// expected damage: 26, 216, 396 and 26.
		foreach (var shot in new[] { (hero.Bullet, 26), (hero.Bomb, 216), (hero.BigBullet, 396), (hero.Bullet_1, 26) })
		{
			Object.Instantiate(shot.Item1, boss, Quaternion.identity);
			Assert.Contains("敌人减血 " + shot.Item2 + "\n", Run("step 1"));
		}
	}

	[Fact]
	public void RocketsBlowUpOnTheir14thStepAndShotsEndOnTheGroundOrAHouse()
	{
		Battle();
		// A fired rocket still exists after 13 steps. On the 14th it is gone and leaves the
		// BlowPart2 effect.
		Run("send Hero_2 Fire 3", "step 13");
		Assert.NotNull(Find("Bullet_1(Clone)"));
		Run("step 1");
		Assert.Null(Find("Bullet_1(Clone)"));
		Assert.NotNull(Find("BlowPart2(Clone)"));
		PlayerControl hero = Get<PlayerControl>("Hero_2");
		// A grenade at ground height and a bullet at (-10, 2, 10), where a house stands, both end
		// within one step. Each writes its own log line.
		Object.Instantiate(hero.Bomb, new Vector3(5, 0, 5), Quaternion.identity);
		Object.Instantiate(hero.Bullet, new Vector3(-10, 2, 10), Quaternion.identity);
		string log = Run("step 1");
		Assert.Contains("手雷打到地上", log);
		Assert.Contains("子弹打到房子", log);
		Assert.Empty(All<BulletControl>());
	}

	[Fact]
	public void AnEnemyInRangeIsLockedAndFacedThenLetGo()
	{
		Battle();
		// At (50, 30) the hero locks onto NPC_1, which is retagged seeNpc, and turns to face it at
		// 90°.
		Transform hero = Place("Hero_2", 50, 30);
		Run("step 4");
		Assert.Equal("seeNpc", Find("NPC_1").tag);
		Assert.Equal(90, hero.eulerAngles.y, 1);
		// Moving back to (30, 30) logs the end of watching and restores the enemy's tag to its own
		// name.
		Place("Hero_2", 30, 30);
		Assert.Contains("结束观察", Run("step 1"));
		Assert.Equal("NPC_1", Find("NPC_1").tag);
	}

	[Fact]
	public void CoinsAreDrawnInAfter50StepsAndEachAddsOnePlusTheMap()
	{
		// With map 3, a coin at x 8 does not move for 49 steps and is then drawn toward the hero.
		// Picking it up adds 1 + 3 = 4 to gameCoin.
		Battle("map_Id 3");
		GameObject coin = Object.Instantiate(Get<NpcControl>("NPC_0").npcCoin, new Vector3(8, 0.3f, 0), Quaternion.identity);
		Run("step 49");
		Assert.Equal(8, coin.transform.position.x, 3);
		Run("step 30");
		Assert.True(coin.transform.position.x < 2);
		Assert.Equal(4, Pref("gameCoin"));
	}

	[Fact]
	public void AnEnemyThatSeesTheHeroComesStopsAtItsRangeTurnsItsTurretAndFiresUntilItLosesSight()
	{
		Battle();
		// The hero at (120, 16) is seen by NPC_3. The enemy comes to rest between 8.8 and 9 beyond
		// the hero in z, and its shots lower the hero's bar.
		Place("Hero_2", 120, 16);
		string log = Run("step 250");
		Assert.Contains("敌人看到玩家", log);
		Transform npc = Find("NPC_3").transform;
		Assert.InRange(npc.position.z, 16 + 8.8f, 16 + 9);
		Assert.Contains("装甲车开火", log);
		Assert.True(Find("HpLine").transform.localScale.x < 1);
		// At z -40 the enemy loses sight on the next step. It then stays still and does not fire
		// for 100 steps.
		Place("Hero_2", 120, -40);
		Assert.Contains("敌人不再看玩家", Run("step 1"));
		float z = npc.position.z;
		Assert.DoesNotContain("装甲车开火", Run("step 100"));
		Assert.Equal(z, npc.position.z);
	}

	[Fact]
	public void KilledTargetLeavesDebrisAndCoinsCountsTheKillAndWinsTheBattle()
	{
		// An attack of 1000 kills the target with one shot. The test checks the debris at scale
		// 0.9 and the 8 coins. It also checks the kill counted in achiDate_0, win animation index
		// 5, Voice_2, and gameOkOrOver.
		Battle("hero_2_Ap 1000");
		Place("Hero_2", 0, 26);
		Run("step 3", "send Hero_2 Fire 0");
		string log = Run("step 5");
		Assert.Contains("敌人死亡", log);
		Assert.Contains("任务完成", log);
		Assert.Equal(0.9f, Find("NpcDiePart(Clone)").transform.localScale.x);
		Assert.Equal(8, All<PropControl>().Count(p => p.name == "Coin(Clone)"));
		Assert.Equal(1, Pref("achiDate_0"));
		Assert.Equal(5, Get<Animator>("Hero_2").GetInteger("index"));
		Assert.True(Get<AudioSource>("Voice_2").isPlaying);
		Assert.True(Get<PlayerControl>("Hero_2").gameOkOrOver);
	}

	[Fact]
	public void KillGoalsEndTheBattleByMission()
	{
		// Mission 1 ends only when all six enemies listed (NPC_0, 1, 3, 4, 5 and 6) are dead.
		// After the first kill the counter reads 1/6.
		Battle("miss_Id 1");
		Assert.DoesNotContain("任务完成", Run("send NPC_1 DecHP 100000", "step 10"));
		Assert.Equal("1/6", Text("MissNum"));
		Assert.DoesNotContain("任务完成", Run("send NPC_0 DecHP 100000", "send NPC_3 DecHP 100000", "send NPC_4 DecHP 100000", "send NPC_5 DecHP 100000"));
		Assert.Contains("任务完成", Run("send NPC_6 DecHP 100000"));

		// Mission 6 ends with the boss NPC_4. A kill in mission 0 does not end it.
		Battle("miss_Id 6");
		Assert.DoesNotContain("任务完成", Run("send NPC_0 DecHP 100000"));
		Assert.Contains("任务完成", Run("send NPC_4 DecHP 100000"));

		Battle("miss_Id 0");
		Assert.DoesNotContain("任务完成", Run("send NPC_3 DecHP 100000"));
	}

	[Fact]
	public void BossHitsShowOnTheBossBar()
	{
		Battle();
		NpcControl boss = Get<NpcControl>("NPC_4");
		// The asserts fit bars of 600 HP. After 550 damage the top bar, 9, is at 50/600 and ×9 is
		// shown. After 3450 in total, bar 4 is at 150/600 = 0.25, bar 5 is empty and bar 3 is
		// full.
		boss.DecHP(550);
		Assert.Equal(new Vector3(0, 220, 0), Find("NpcHead").transform.localPosition);
		Assert.Equal("×9", Text("BossLineNum"));
		Assert.Equal(50f / 600, Get<UnityEngine.UI.Image>("BossLine_9").fillAmount, 3);
		boss.DecHP(2900);
		Assert.Equal("×4", Text("BossLineNum"));
		Assert.Equal(0.25f, Get<UnityEngine.UI.Image>("BossLine_4").fillAmount, 3);
		Assert.Equal(0, Get<UnityEngine.UI.Image>("BossLine_5").fillAmount);
		Assert.Equal(1, Get<UnityEngine.UI.Image>("BossLine_3").fillAmount);
		boss.DecHP(2550);
		Assert.Equal(new Vector3(0, 520, 0), Find("NpcHead").transform.localPosition);
	}

	[Fact]
	public void EnemyHpGrowsWithTypeLevelMapAndMission()
	{
		Battle("map_Id 1", "miss_Id 4");
		// Each enemy survives damage of its HP minus 1 and dies at its full HP. For example, NPC_4
		// has 16800 HP with map 1 and mission 4.
		foreach (var npc in new[] { ("NPC_0", 840), ("NPC_1", 980), ("NPC_3", 1260), ("NPC_4", 16800), ("NPC_5", 3360), ("NPC_6", 1400) })
		{
			NpcControl control = Get<NpcControl>(npc.Item1);
			control.DecHP(npc.Item2 - 1);
			Assert.True(control.GetHpHave());
			control.DecHP(1);
			Assert.False(control.GetHpHave());
		}
	}

	[Fact]
	public void EnemyShotsTakeDamageByTypeMapAndMissionOffTheHpBarAndLoseTheBattleAtZero()
	{
		Battle("map_Id 1", "miss_Id 2");
		Transform hpLine = Find("HpLine").transform;
		float hp = 100;
		// The bar's x scale is hp/100. The five shots take 2 + 24 + 26 + 24 + 2 = 78, which leaves
		// 22, so the next NPC_4 shot of 26 empties it. That loses the battle with animation index
		// 4 and Voice_1.
		foreach (var npc in new[] { ("NPC_1", 2), ("NPC_3", 24), ("NPC_4", 26), ("NPC_5", 24), ("NPC_6", 2) })
		{
			Object.Instantiate(Get<NpcControl>(npc.Item1).Bullet_Npc, Find("Hero_2").transform.position, Quaternion.identity);
			Run("step 1");
			hp -= npc.Item2;
			Assert.Equal(hp / 100, hpLine.localScale.x, 3);
		}
		Object.Instantiate(Get<NpcControl>("NPC_4").Bullet_Npc, Find("Hero_2").transform.position, Quaternion.identity);
		string log = Run("step 1");
		Assert.Equal(0, hpLine.localScale.x);
		Assert.Contains("任务失败", log);
		Assert.Equal(4, Get<Animator>("Hero_2").GetInteger("index"));
		Assert.True(Get<AudioSource>("Voice_1").isPlaying);
	}

	[Fact]
	public void TheSuperTankAndHousesStopEnemyShots()
	{
		Battle();
		GameObject shot = Get<NpcControl>("NPC_3").Bullet_Npc;
		Run("send Hero_2 setSuperMode true");
		// A shot flying at -35 in z toward the hero is stopped by the super tank. With the mode
		// off, a house between z 16 and z 5 stops it, and the bar stays full.
		Object.Instantiate(shot, new Vector3(0, 1, 5), Quaternion.identity).GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -35);
		Assert.Contains("NPC子弹打到超级武器", Run("step 10"));
		Run("send Hero_2 setSuperMode false");
		Place("Hero_2", -10, 5);
		Object.Instantiate(shot, new Vector3(-10, 1, 16), Quaternion.identity).GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -35);
		Assert.Contains("NPC子弹打到房子", Run("step 20"));
		Assert.Equal(1, Find("HpLine").transform.localScale.x);
	}

	[Fact]
	public void BoxesAddToTheirButtonsAndInMission2TheMapsKindCountsUntilTheLastWins()
	{
		Battle("miss_Id 2");
		Assert.Equal("0/2", Text("MissNum"));
		PropControl[] boxes = All<PropControl>();
		// Boxes are picked by their index in creation order. Walking over one adds to its button,
		// counts toward mission 2 if it is the map's kind, and shrinks it to scale 0.
		Place("Hero_2", boxes[0].transform.position.x, -20);
		Run("step 10");
		Assert.Equal("1", Text("MedicalButtonNum"));
		Assert.Equal("1/2", Text("MissNum"));
		Assert.Equal(new Vector3(0, 0, 0), boxes[0].transform.localScale);
		Place("Hero_2", boxes[2].transform.position.x, -20);
		Run("step 1");
		Assert.Equal("2", Text("BombButtonNum"));
		Place("Hero_2", boxes[4].transform.position.x, -20);
		Run("step 1");
		Assert.Equal("1", Text("RocketButtonNum"));
		Place("Hero_2", boxes[1].transform.position.x, -20);
		// The second medical box is the last target of mission 2, so picking it wins the battle.
		Assert.Contains("任务完成", Run("step 1"));
	}

	[Fact]
	public void MissionPanelTextsFollowMissionAndMapAndTheBoxTargetFollowsTheMap()
	{
		// Each row holds mission, map, and the expected mission name, counter and text.
		var expected = new[] {
			(0, 0, "占领阵地", " ", "攻占位于地图中央的敌军指挥部"), (1, 0, "消灭目标", "0/6", "消灭场景内的所有敌军"),
			(2, 0, "收集医疗箱", "0/2", "收集场景内的所有医疗箱"), (2, 4, "收集手雷箱", "0/2", "收集场景内的所有手雷箱"),
			(2, 5, "收集火箭箱", "0/2", "收集场景内的所有火箭箱"), (3, 0, "消灭目标", "0/6", "消灭场景内的所有敌军"),
			(4, 0, "抵达旗帜", " ", "抵达红旗所在的位置"), (5, 0, "消灭目标", "0/6", "消灭场景内的所有敌军"), (6, 0, "消灭头目", " ", "找到并消灭敌军头目") };
		foreach (var e in expected)
		{
			Battle("miss_Id " + e.Item1, "map_Id " + e.Item2);
			Assert.Equal(new[] { e.Item3, e.Item4, e.Item5 }, new[] { Text("MissName"), Text("MissNum"), Text("MissText") });
			// The target box tag is Prop_(map % 3 + 1). Map 0 gives Prop_1 (medical), map 4 gives
			// Prop_2 (grenade) and map 5 gives Prop_3 (rocket).
			if (e.Item1 == 2) Assert.All(All<PropControl>().Where(p => p.targerIf), p => Assert.Equal("Prop_" + (e.Item2 % 3 + 1), p.tag));
		}
		// Loading Battle a second time shows 0/6 again, so the kill counter does not carry over a
		// reload.
		Battle("miss_Id 1");
		Run("load Battle", "step 1");
		Assert.Equal("0/6", Text("MissNum"));
	}

	[Fact]
	public void CountdownRunsFromFiveMinutesAndLosesTheBattleAtZero()
	{
		Battle();
		// A second is 50 steps. Battle's first step plus 49 more gives 4:59. After ReBorn resets
		// the clock, 14950 steps give 0:01 and 50 more give 0:00, but the battle is lost only on
		// the next 50.
		Assert.Equal("5:00", Text("MissTime"));
		Run("step 49");
		Assert.Equal("4:59", Text("MissTime"));
		Run("send MissPanel ReBorn");
		Assert.Equal("5:00", Text("MissTime"));
		Assert.DoesNotContain("任务失败", Run("step 14950"));
		Assert.Equal("0:01", Text("MissTime"));
		Assert.DoesNotContain("任务失败", Run("step 50"));
		Assert.Equal("0:00", Text("MissTime"));
		Assert.Contains("任务失败", Run("step 50"));
		Assert.Equal("0:00", Text("MissTime"));
	}

	[Fact]
	public void TheFirstResultStandsAndStopsTheHerosControls()
	{
		Battle();
		// Once the battle is won, GameOver is ignored and the hero's stick and fire no longer act.
		Assert.Contains("任务完成", Run("send MainCamera GameOk"));
		Assert.DoesNotContain("任务失败", Run("send MainCamera GameOver"));
		Assert.Equal(5, Get<Animator>("Hero_2").GetInteger("index"));
		Run("touch began 160 150", "step 1", "touch moved 160 250", "step 10", "send Hero_2 Fire 0");
		Assert.Equal(new Vector3(0, 1, 0), Find("Hero_2").transform.position);
		Assert.Empty(All<BulletControl>());
	}

	[Fact]
	public void SoundsPlayAfterTheirFramesAndTheHeroSpeaksWhenAsked()
	{
		Battle();
		// Voice_0 starts on the 100th step after loading (1 + 98 + 1).
		Run("step 98");
		Assert.False(Get<AudioSource>("Voice_0").isPlaying);
		Run("step 1");
		Assert.True(Get<AudioSource>("Voice_0").isPlaying);
		// The hero's voice plays at once. The firing sound starts on the fifth step after, not the
		// fourth.
		Run("send Hero_2 Fire 2", "send Hero_2 SoundFire");
		Assert.True(Get<AudioSource>("Voice_3").isPlaying);
		Run("step 4");
		Assert.False(Get<AudioSource>("Sound_fireGo(Clone)").isPlaying);
		Run("step 1");
		Assert.True(Get<AudioSource>("Sound_fireGo(Clone)").isPlaying);
	}
}
