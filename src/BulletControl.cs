using UnityEngine;

/// <summary>
/// Player projectile. Damage scales with the chosen hero's hero_N_Ap and the matching weapon level, and every hit
/// spawns effects and destroys the projectile.
/// </summary>
public class BulletControl : MonoBehaviour {

	public enum BulletType{
		Bullet_0,
		Bomb,
		Bullet_1,
		Bullet_fire
	}

	public BulletType bulletType;

	private int ap;					//	攻击力

	public GameObject blowPart;			//	碰撞效果的预置体
	public GameObject blowPart2;		//	碰撞效果的预置体(带冲击波的)

	private int timeUpdate;				//	时间缓速	(火箭弹使用,延时引爆)

	/// <summary>
	/// Indexed by weapon slot. Slot 1 is never read in this class.
	/// </summary>
	private string[] equipLevKey = new string[]{//	各武器等级的标签名
		"equipLev_0","equipLev_1","equipLev_2",
		"equipLev_3","equipLev_4"
	};	
	private string heroAppKey = "hero_App";	//	英雄攻击力的标签	
	private string seeNpcTag = "seeNpc";	//	敌军标签
	private string GroundTag = "Ground";	//	草地标签
	private string FangZiTag = "FangZi";	//	房子标签

	// Use this for initialization
	void Start () {
		heroAppKey = "hero_" + PlayerPrefs.GetInt ("hero_Id", 0) + "_Ap";	//	当前英雄的攻击力
	}

	void FixedUpdate () {		//	火箭弹做延时引爆使用
		if (bulletType == BulletType.Bullet_1) {
			timeUpdate++;
			// Counts physics steps, so the rocket blows itself up on the 14th step after spawning
			// if it has not hit anything first.
			if (timeUpdate == 14) {
				GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
				Destroy (blow, 2);

				GameObject blow2 = Instantiate (blowPart, transform.position, transform.rotation);
				Destroy (blow2, 2);

				Destroy (gameObject);
			}
		}
	}

	//	碰撞检测	(武器攻击力计算,造成一定伤害)
	void OnTriggerStay (Collider other){
		//	碰撞草地
		if (other.CompareTag (GroundTag)) {
			//	根据武器类型不同
			switch (bulletType) {
			case BulletType.Bullet_0:
				Debug.Log ("子弹打到地上");
				break;
			case BulletType.Bomb:
				{
					Debug.Log ("手雷打到地上");
					GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
					Destroy (blow, 2);
				}
				break;
			case BulletType.Bullet_1:
				{
					Debug.Log ("火箭弹打到地上");
					GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
					Destroy (blow, 2);
				}
				break;
			case BulletType.Bullet_fire:
				Debug.Log ("火焰弹打到地上");
				break;
			}

			//	各个武器共享的效果
			GameObject blow1 = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow1, 2);
			Destroy (gameObject);

		} 
		//	碰撞敌军
		else if (other.CompareTag (seeNpcTag)) {
			NpcControl npc = other.GetComponent<NpcControl> ();
			// Read on every hit, so upgrades take effect immediately. The base is the chosen hero's
			// saved attack, hero_N_Ap.
			ap = PlayerPrefs.GetInt (heroAppKey, 0);

			//	根据武器类型不同，攻击力不同
			switch (bulletType) {
			case BulletType.Bullet_0:
				{
					Debug.Log ("子弹打到敌人");
					int a = PlayerPrefs.GetInt(equipLevKey[0], 0);
					// Each weapon level adds 10%. For example, with ap 20 at level 3, the hit
					// does 20 * 1.3 = 26, truncated to an int.
					npc.DecHP ((int)(ap * (1f + 0.1f * a)));
				}
				break;
			case BulletType.Bomb:
				{
					Debug.Log ("手雷打到敌人");
					int a = PlayerPrefs.GetInt(equipLevKey[2], 0);
					// A grenade does 9 times the base. With ap 10 at level 2, that is 10 * 9 *
					// 1.2 = 108.
					npc.DecHP ((int)(ap * 9 * (1f + 0.1f * a)));
				}
				break;
			case BulletType.Bullet_1:
				{
					Debug.Log ("火箭弹打到敌人");
					int a = PlayerPrefs.GetInt(equipLevKey[3], 0);
					// A rocket does 18 times the base, before the same 10% per level.
					npc.DecHP ((int)(ap * 18 * (1f + 0.1f * a)));
					GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
					Destroy (blow, 2);
				}
				break;
			case BulletType.Bullet_fire:
				{
					Debug.Log ("火焰弹打到敌人");
					int a = PlayerPrefs.GetInt(equipLevKey[4], 0);
					npc.DecHP ((int)(ap * 1.1f * (1f + 0.1f * a)));
				}
				break;
			}

			//	各个武器共享的效果
			GameObject blow1 = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow1, 2);
			Destroy (gameObject);

		} 
		//	碰撞房子
		else if (other.CompareTag (FangZiTag) || other.transform.root.tag == FangZiTag) {
			//	各个武器共享的效果
			GameObject blow1 = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow1, 2);
			//	根据武器类型不同
			switch (bulletType) {
			case BulletType.Bullet_0:
				Debug.Log ("子弹打到房子");
				break;
			case BulletType.Bomb:
				{
					Debug.Log ("手雷打到房子");
					GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
					Destroy (blow, 2);
				}
				break;
			case BulletType.Bullet_1:
				{
					Debug.Log ("火箭弹打到房子");
					GameObject blow = Instantiate (blowPart2, transform.position, transform.rotation);
					Destroy (blow, 2);
				}
				break;
			case BulletType.Bullet_fire:
				Debug.Log ("火焰弹打到房子");
				blow1.transform.localScale = new Vector3 (3, 3, 3);		//	加大烧毁效果
				break;
			}

			Destroy (gameObject);
		}
	}
}
