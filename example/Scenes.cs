// The Logo, Achi, Shop and Walk scenes, built as their scene files would be.
using UnityEngine;

public static partial class Host
{
	static void Logo()
	{
		// The Logo scene holds a single object carrying LogoGameDate.
		Make("LogoGameDate").AddComponent<LogoGameDate>();
	}

	static void Achi()
	{
		GameObject canvas = Make("Canvas", null, 640, 360);
		// Builds eight rows, each made of a Need text, a Have text inside its own panel, and a
		// give button.
		for (int i = 0; i < 8; i++)
		{
			MakeText("Need_" + i, canvas);
			MakeText("Have_" + i, Make("HavePanel_" + i, canvas));
			Make("GiveButton_" + i, canvas);
		}
		AchiDate achiDate = Make("AchiDate", canvas).AddComponent<AchiDate>();
		achiDate.achiText = new GameObject[] { MakeText("AchiNum_0", Make("AchiBadge_0", canvas)), MakeText("AchiNum_1", Make("AchiBadge_1", canvas)) };

		// 奖励视图预置体: 每种奖励一个视图, 和数量文字
		GameObject giveView = Engine.Asset(Make("GiveView"));
		GiveView view = giveView.AddComponent<GiveView>();
		view.giveTypeView = new GameObject[6];
		// Six type views, which GiveView.SetType shows or hides by index.
		for (int i = 0; i < 6; i++) view.giveTypeView[i] = Make("GiveType_" + i, giveView);
		view.giveNumText = MakeText("GiveNum", giveView);
		achiDate.objGiveView = giveView;
	}

	static void Shop()
	{
		GameObject canvas = Make("Canvas", null, 640, 360);
		GameObject shopPanel = Engine.Asset(Make("ShopPanel"));
		shopPanel.AddComponent<PayTypeData>().buttonKuang = Make("ButtonKuang", shopPanel, -85, -15);
		// The panel is built as a prefab, and a copy of it is placed at the canvas origin; the
		// copy, not the prefab, is what the scene holds.
		Transform panel = Object.Instantiate(shopPanel).transform;
		panel.parent = canvas.transform;
		panel.localPosition = new Vector3(0, 0, 0);
	}

	static void Walk()
	{
		GameObject ground = Make("Ground", null, 0, -0.5f, 0, "Ground");
		ground.transform.localScale = new Vector3(200, 1, 200);
		ground.AddComponent<Collider>();

		GameObject camera = Make("MainCamera", null, 0, 10, -13, "MainCamera");
		camera.AddComponent<Camera>();

		GameObject hero = Make("Hero", null, 0, 0.5f, 0);
		hero.AddComponent<Rigidbody>();
		hero.AddComponent<SphereCollider>();
		// PlayerAndCameraMove gets the camera's transform through its field camear.
		hero.AddComponent<PlayerAndCameraMove>().camear = camera.transform;
		GameObject stick = Make("Stick", hero, 0, 0.5f, 0);

		// The bullet is a prefab with a Rigidbody and a solid 0.2 sphere, and no trigger.
		GameObject bullet = Engine.Asset(Make("Bullet"));
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>().radius = 0.2f;

		GameObject canvas = Make("Canvas", null, 640, 360);
		BulletGo bulletGo = Make("BulletGo", canvas, 490, -210).AddComponent<BulletGo>();
		bulletGo.bullet = bullet;
		// BulletGo is given the transform of the Stick child, half a unit above the hero, not the
		// hero's own transform.
		bulletGo.player = stick.transform;
	}
}
