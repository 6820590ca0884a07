/*
 * Enemy projectile whose damage is fixed in Start from its type and the saved map and mission ids,
 * then applied when its trigger touches the player. Every handled hit spawns an effect removed
 * after two seconds and destroys the projectile; only a player hit does damage.
 */
using UnityEngine;

public class BulletNpcControl : MonoBehaviour {

	public enum BulletType{
		Bullet_Npc_1,
		Bullet_Npc_3,
		Bullet_Npc_4,
		Bullet_Npc_5,
		Bullet_Npc_6
	}

	public BulletType bulletType;

	public GameObject blowPart;		//	碰撞后的效果		
	private RectTransform hpLine;	//	玩家生命值控制
	private HpLineScript hpLineScript;

	private int ap;					//	攻击力
	private int mapId;				//	当前图
	private int missId;				//	当前关卡

	private string SuperTankTag = "SuperTank";		//	超级武器的标签
	private string PlayerTag = "Player";			//	玩家的标签
	private string GroundTag = "Ground";			//	草地的标签
	private string FangZiTag = "FangZi";			//	房子的标签
	private string mapIdKey = "map_Id";				//	当前图的标签
	private string missIdKey = "miss_Id";			//	当前关卡的标签

	// Use this for initialization
	void Start () {
		mapId = PlayerPrefs.GetInt (mapIdKey, 0);	//	获取当前图
		missId = PlayerPrefs.GetInt (missIdKey, 0);	//	获取当前关卡

		// Map id weighs most for the stronger types: Bullet_Npc_3 on map 1, mission 2 gives 6 + 14
		// + 4 = 24, while Bullet_Npc_1 on map 2 gives 3.
		switch (bulletType) {		//	根据子弹类型赋值相应的攻击力
		case BulletType.Bullet_Npc_1:
			ap = 1 + mapId;
			break;
		case BulletType.Bullet_Npc_3:
			ap = 6 + mapId * 14 + missId * 2;
			break;
		case BulletType.Bullet_Npc_4:
			ap = 8 + mapId * 14 + missId * 2;
			break;
		case BulletType.Bullet_Npc_5:
			ap = 6 + mapId * 14 + missId * 2;
			break;
		case BulletType.Bullet_Npc_6:
			ap = 1 + mapId;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other){	//	子弹碰撞到某物体时的方法
		// Checks run in order and only the first match acts; a super weapon hit ends the bullet
		// without damage.
		if (other.CompareTag (GroundTag)) {
			Debug.Log ("NPC子弹打到地上");
			GameObject blow = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow, 2);
			Destroy (gameObject);
		}		
		else if (other.CompareTag (SuperTankTag)) {
			Debug.Log ("NPC子弹打到超级武器");
			GameObject blow = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow, 2);
			Destroy (gameObject);
		}
		else if (other.CompareTag (PlayerTag)) {	//	判断子弹碰撞到的是否是玩家
			// The health bar is looked up by its HpLine tag on each player hit, and every type
			// passes its own ap to Hit.
			hpLineScript = GameObject.FindWithTag("HpLine").GetComponent<HpLineScript>();//	获取生命条的滑动脚本

			switch (bulletType) {
			case BulletType.Bullet_Npc_1:
				Debug.Log ("固定炮塔子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_3:
				Debug.Log ("装甲车子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_4:
				Debug.Log ("坦克子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_5:
				Debug.Log ("飞行器子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_6:
				Debug.Log ("机器人子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			}

			GameObject blow = Instantiate (blowPart, transform.position, transform.rotation);
			// Parenting the effect to the player keeps it moving with them for its two seconds.
			blow.transform.parent = other.transform;
			Destroy (blow, 2);
			Destroy (gameObject);
		} 
		else if (other.CompareTag (FangZiTag) || other.transform.root.tag == FangZiTag) {
			Debug.Log ("NPC子弹打到房子");
			GameObject blow = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blow, 2);
			Destroy (gameObject);
		}
	}
}
