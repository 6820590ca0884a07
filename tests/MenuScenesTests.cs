// The Logo, Achi, Shop and Walk scenes, driven by typed commands.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LogoTests
{
	[Fact]
	public void FirstLaunchSavesEveryDefaultAndAsksForCoverSceneAfterThreeSeconds()
	{
		// Deleting all prefs makes Logo write every default value, and a sample of those keys is
		// checked.
		PlayerPrefs.DeleteAll();
		Run("load Logo");
		Assert.Equal(new[] { 855, 145, 2, 3, 30, 60, 2 }, new[] { "gold_0", "gold_1", "diamand_0", "diamand_1", "food", "foodMax", "hero_Id" }.Select(Pref));
		Assert.Equal(new[] { 20, 13, 10, 14, 1 }, new[] { "hero_0_Ap", "hero_1_Dp", "hero_2_Sp", "hero_3_Sp", "heroOpen_2" }.Select(Pref));
		Assert.Equal(new[] { 1, 1, 500, 0, -1, -1 }, new[] { "equipLev_0", "equipLev_4", "equipNum_0", "missDate_0_0", "missDate_0_1", "missDate_5_6" }.Select(Pref));
		// At 0.02 s a step, three seconds is 150 steps. The cover scene is not asked for within
		// 149 steps but is asked for within the next 5.
		Assert.DoesNotContain("CoverScene", Run("step 149"));
		Assert.Contains("Application.LoadLevel CoverScene", Run("step 5"));
	}

	[Fact]
	public void LaterLaunchKeepsWhatIsSaved()
	{
		// Values already saved are not overwritten by the defaults.
		Fresh("gold_0 5", "hero_Id 1");
		Run("load Logo");
		Assert.Equal(5, Pref("gold_0"));
		Assert.Equal(1, Pref("hero_Id"));
	}

	[Fact]
	public void AndroidSideSetsVolumeAndNetworkType()
	{
		Fresh();
		Run("send LogoGameDate SetAudioVolume 0", "send LogoGameDate SetSimType 1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Pref("simType"));
		// The volume is static, so it is set back to 1 here to keep it from leaking into other
		// tests.
		AudioListener.volume = 1;
	}
}

public class AchiTests
{
	[Fact]
	public void RowsShowTargetAndProgressAndReachedRowsCountInTheirBadge()
	{
		// Row 0 at 12/10 is reached, so its claim button shows and its progress panel hides. Row 4
		// at 3/5 is not reached. Each badge counts the reached rows in its group.
		Fresh("achiDate_0 12", "achiDate_4 3", "achiDate_6 1");
		Run("load Achi", "step 1");
		Assert.Equal("消灭10名敌军", Text("Need_0"));
		Assert.Equal("12/10", Text("Have_0"));
		Assert.Equal(new Vector3(1, 1, 1), Find("GiveButton_0").transform.localScale);
		Assert.Equal(new Vector3(0, 0, 1), Find("HavePanel_0").transform.localScale);
		Assert.Equal("3/5", Text("Have_4"));
		Assert.Equal(new Vector3(0, 0, 1), Find("GiveButton_4").transform.localScale);
		Assert.Equal("1", Text("AchiNum_0"));
		Assert.Equal("1", Text("AchiNum_1"));
	}

	[Fact]
	public void TargetsGrowByRowKindAndLevel()
	{
		// Targets depend on the row and its level: row 3 at level 3 needs 80 rockets, row 5 at
		// level 2 needs 15 battles and row 7 at level 4 needs map 5.
		Fresh("achiLev_3 3", "achiLev_5 2", "achiLev_7 4");
		Run("load Achi", "step 1");
		Assert.Equal("发射80枚火箭弹", Text("Need_3"));
		Assert.Equal("完成15场战斗", Text("Need_5"));
		Assert.Equal("完成第5张地图", Text("Need_7"));
		Assert.Equal(new Vector3(0, 0, 1), Find("AchiBadge_0").transform.localScale);
	}

	[Fact]
	public void ClaimRaisesTheLevelPaysGoldAcrossTwoKeysAndShowsThePopup()
	{
		Fresh("achiDate_0 10");
		// Claiming row 0 at 10/10 raises it to level 1 with a target of 20. The 500 gold shown is
		// split as 212 into gold_0 and 288 into gold_1.
		Run("load Achi", "step 1", "send AchiDate getAchi 0");
		Assert.Equal(1, Pref("achiLev_0"));
		Assert.Equal("消灭20名敌军", Text("Need_0"));
		Assert.Equal("10/20", Text("Have_0"));
		Assert.Equal(new Vector3(0, 0, 1), Find("GiveButton_0").transform.localScale);
		Assert.Equal(new Vector3(1, 1, 1), Find("HavePanel_0").transform.localScale);
		Assert.Equal(new Vector3(0, 0, 1), Find("AchiBadge_0").transform.localScale);
		Assert.Equal(855 + 212, Pref("gold_0"));
		Assert.Equal(145 + 288, Pref("gold_1"));
		Assert.Equal("Canvas", Find("GiveView(Clone)").transform.parent.name);
		Assert.Equal("×500", Text("GiveNum"));
		Assert.Equal(new Vector3(1, 1, 1), Find("GiveType_0").transform.localScale);
		Assert.Equal(new Vector3(0, 0, 1), Find("GiveType_5").transform.localScale);
	}

	[Fact]
	public void ClaimThatLeavesTheRowReachedKeepsItClaimableAndPaysDiamonds()
	{
		// After the claim, 25 still meets the new target of 20, so the button stays. The 5
		// diamonds are split as 2 and 3 over the two keys.
		Fresh("achiDate_1 25");
		Run("load Achi", "step 1", "send AchiDate getAchi 1");
		Assert.Equal("25/20", Text("Have_1"));
		Assert.Equal(new Vector3(1, 1, 1), Find("GiveButton_1").transform.localScale);
		Assert.Equal("1", Text("AchiNum_0"));
		Assert.Equal(2 + 2, Pref("diamand_0"));
		Assert.Equal(3 + 3, Pref("diamand_1"));
		Assert.Equal("×5", Text("GiveNum"));
		Assert.Equal(new Vector3(1, 1, 1), Find("GiveType_5").transform.localScale);
	}
}

public class ShopTests
{
	[Fact]
	public void ChoosingAPaymentMovesTheFrameSavesItGrowsThePanelAndTellsAndroid()
	{
		// Payment 1 puts the frame at x 85, and choosing 2 moves it to (255, -15). The choice is
		// saved and sent to Android as setPayType(2).
		Fresh("payType 1");
		Run("load Shop", "step 1");
		Assert.Equal(85, Find("ButtonKuang").transform.localPosition.x);
		Run("send ShopPanel(Clone) ChooseType 2");
		Assert.Equal(new Vector3(255, -15, 0), Find("ButtonKuang").transform.localPosition);
		Assert.Equal(2, Pref("payType"));
		Assert.Equal("setPayType(2)", AndroidJavaObject.calls.Last());
		Transform panel = Find("ShopPanel(Clone)").transform;
		// The panel grows 0.1 a step: 0.5 after 5 steps and 1 after 10.
		Assert.Equal(0, panel.localScale.x);
		Run("step 5");
		Assert.Equal(0.5f, panel.localScale.x, 3);
		Run("step 5");
		Assert.Equal(1, panel.localScale.x, 3);
	}
}

public class WalkTests
{
	[Fact]
	public void KeysMoveTheHeroAndTurnItAndTheCameraFollows13Behind()
	{
		Fresh();
		// Holding D for 10 steps moves the hero 1 in x, at 0.1 a step. One step of S moves it back
		// 0.1 in z and turns it. The camera keeps the hero's x and stays 13 behind in z.
		Run("load Walk", "step 5", "key D down", "step 10", "key D up", "key S down", "step 1", "key S up");
		Transform hero = Find("Hero").transform, camera = Find("MainCamera").transform;
		Assert.Equal(1, hero.position.x, 3);
		Assert.Equal(-0.1f, hero.position.z, 3);
		Assert.Equal(120, hero.eulerAngles.y, 1);
		Assert.Equal(hero.position.x, camera.position.x);
		Assert.Equal(hero.position.z - 13, camera.position.z, 3);
	}

	[Fact]
	public void OnScreenButtonsMoveTheHeroUntilReleased()
	{
		Fresh();
		// Ten steps with the forward button held move the hero 1 in z. After release it stops.
		Run("load Walk", "step 1", "send Hero SetForwordTrue 0", "step 10", "send Hero SetForwordFalse 0", "step 10");
		Assert.Equal(1, Find("Hero").transform.position.z, 3);
	}

	[Fact]
	public void SpaceJumpsOnlyNearTheGround()
	{
		Fresh();
		// A press near the ground gives an upward speed above 5. A second press 14 steps later, in
		// the air, adds nothing: the speed must stay below 6 - 9.81 × 0.02 × 14 ≈ 3.25. After 100
		// steps the hero rests at y 0.5.
		Run("load Walk", "step 5", "key Space down", "step 1");
		Rigidbody body = Get<Rigidbody>("Hero");
		Assert.True(body.velocity.y > 5);
		Run("key Space up", "step 14", "key Space down", "step 1");
		Assert.True(Find("Hero").transform.position.y > 1.6f);
		Assert.True(body.velocity.y < 6 - 9.81f * 0.02f * 14);
		Run("key Space up", "step 100");
		Assert.Equal(0.5f, Find("Hero").transform.position.y, 3);
	}

	[Fact]
	public void ClickOnBulletGoSpawnsABulletAheadOfTheStickThatFlies()
	{
		Fresh();
		// The bullet appears at (0, 1, 1.5) and after 10 steps has moved about 4 in both x and z.
		Run("load Walk", "step 1", "click BulletGo");
		Transform bullet = Find("Bullet(Clone)").transform;
		Assert.Equal(new Vector3(0, 1, 1.5f), bullet.position);
		Run("step 10");
		Assert.Equal(4, bullet.position.x, 1);
		Assert.Equal(5.5f, bullet.position.z, 1);
	}
}
