/*
 * Acts as the player's sight sensor. While its trigger overlaps an enemy with one of the listed
 * NPC tags, it locks onto that one object and retags it "seeNpc". It then tells PlayerControl to
 * aim at the target every fixed step until the object leaves the trigger, and restores the
 * original tag at that point. Only one target is tracked at a time. Coins whose autoEat is set are
 * pulled toward the sensor.
 */
using UnityEngine;
//主角碰撞器

public class PlayerSeeCollider : MonoBehaviour {
    public GameObject player;
	PlayerControl playerControl;

    string[] ColliderObjectTag = new string[] { "NPC_0", "NPC_1", "NPC_3", "NPC_4", "NPC_5","NPC_6"};
    bool Seeing;						//是否看到物体
	GameObject seeingNpc;				//看到的物体

    string seeNpcTag = "seeNpc";
    /// <summary>
    /// Holds the locked target's own tag so OnTriggerExit can put it back.
    /// </summary>
    string seeNpcTagOld=string.Empty;
	void Awake () 
	{
        playerControl = player.GetComponent<PlayerControl>();
    }
	void Start()
	{
		Seeing = false;
	}
    void FixedUpdate()
    {
        // SetSee(true) is sent every step, not only on lock, so aiming resumes after setSuperMode
        // clears PlayerControl's flag.
        if (Seeing)
        {
            playerControl.SetSee(Seeing);//超级坦克模式开启后继续瞄准
            // Assumes seeingNpc is still alive. A killed target clears Seeing in NpcControl.DecHP
            // before its delayed Destroy, so a destroyed object is never read here.
            playerControl.SetPlayerSeeingRotate((seeingNpc.transform.position - player.transform.position).normalized);//看到坦克 一直朝向
        }
    }
	public void SetSee(bool b)
	{
		Seeing = b;
	}
	//OnTriggerEnter A进入碰撞	OnTriggerStay A维持碰撞	OnTriggerExit A离开碰撞
	//OnCollisionEnter A碰撞		OnCollisionStay A维持碰撞 OnCollisionExit A离开碰撞
	void OnTriggerEnter(Collider other)//碰撞进入
	{
		
	}
	void OnTriggerStay(Collider other)//碰撞维持
	{
		if (!Seeing) //没发现东西
		{
            // Every matching branch locks the same way; only the log text differs. The retag also
            // keeps a locked target from matching this list again.
            if (other.CompareTag(ColliderObjectTag[0])) //卡车
            {
                Debug.Log("看到敌人-卡车");
                Seeing = true;
                playerControl.SetSee(Seeing);
                seeNpcTagOld = other.tag;
                other.tag = seeNpcTag;
                seeingNpc = other.gameObject;
            }
            else if (other.CompareTag(ColliderObjectTag[1])) //固定炮塔
			{
				Debug.Log("看到敌人-固定炮塔");
				Seeing = true;
				playerControl.SetSee(Seeing);
				seeNpcTagOld = other.tag;
				other.tag = seeNpcTag;
				seeingNpc = other.gameObject;
			}
			else if (other.CompareTag(ColliderObjectTag[2])) //装甲车
			{
				Debug.Log("看到敌人-装甲车");
				Seeing = true;
				playerControl.SetSee(Seeing);
				seeNpcTagOld = other.tag;
				other.tag = seeNpcTag;
				seeingNpc = other.gameObject;
			}
			else if (other.CompareTag(ColliderObjectTag[3])) //装甲车
			{
				Debug.Log("看到敌人-装甲车");
				Seeing = true;
				playerControl.SetSee(Seeing);
				seeNpcTagOld = other.tag;
				other.tag = seeNpcTag;
				seeingNpc = other.gameObject;
			}
            else if (other.CompareTag(ColliderObjectTag[4])) //飞行器
            {
                Debug.Log("看到敌人-飞行器");
                Seeing = true;
                playerControl.SetSee(Seeing);
                seeNpcTagOld = other.tag;
                other.tag = seeNpcTag;
                seeingNpc = other.gameObject;
            }
            else if (other.CompareTag(ColliderObjectTag[5])) //机器人
            {
                Debug.Log("看到敌人-机器人");
                Seeing = true;
                playerControl.SetSee(Seeing);
                seeNpcTagOld = other.tag;
                other.tag = seeNpcTag;
                seeingNpc = other.gameObject;
            }

        }
		// Coins are checked on every stay call, locked or not; each call moves a coin a seventh of
		// the way here.
		if (other.CompareTag("Prop_coin")) 
		{
			if (other.GetComponent<PropControl> ().autoEat) {
				other.GetComponent<PropControl> ().MoveTo (transform.position);
			}
		}
	}
	
	void OnTriggerExit(Collider other)//碰撞离开 
	{
		if (Seeing) 
		{
			// Only the locked target carries the "seeNpc" tag, so other colliders leaving the
			// trigger do not end the lock.
			if (other.CompareTag(seeNpcTag)) //一样的 
			{
				Debug.Log ("结束观察");
				Seeing = false;
				playerControl.SetSee(Seeing);
				other.tag = seeNpcTagOld;
				seeingNpc = null;
			}
		}
	}
}
