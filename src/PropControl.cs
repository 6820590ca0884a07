/*
 * Makes a pickup collectible once. In mission 2 it marks crates of one type as collection targets
 * and adds them to the saved required total. Coins become pullable by the player's sensor after 50
 * fixed steps.
 */
using UnityEngine;

public class PropControl : MonoBehaviour {
    int mapId;
    int missId;
    string mapIdKey = "map_Id";
    string missIdKey = "miss_Id";
    string getBoxNumNeedKey = "getBox_Num_Need";

    int hp=1;
	int getBoxNumNeed;
	public bool targerIf;
    int timeUpdate;
	public bool autoEat;
    void Awake()
    {
        mapId = PlayerPrefs.GetInt(mapIdKey, 0);
        missId = PlayerPrefs.GetInt(missIdKey, 0);
        Debug.Log("mapId " + mapId);
        // mapId % 3 picks the target crate type, e.g. map 4 gives 1, so Prop_2 crates are targets.
        if (mapId % 3 == 0 && missId == 2)
        {
            if (tag == "Prop_1")
            {
                targerIf = true;
            }
        }
        else if (mapId % 3 == 1 && missId == 2)
        {
            if (tag == "Prop_2")
            {
                targerIf = true;
            }
        }
        else if (mapId % 3 == 2 && missId == 2)
        {
            if (tag == "Prop_3")
            {
                targerIf = true;
            }
        }
    }
	void Start()
	{
		
        if (targerIf)
        {
			getBoxNumNeed= PlayerPrefs.GetInt(getBoxNumNeedKey, 0);
			// Every target adds one at Start, so the need ends up as the number of target crates
			// loaded.
			getBoxNumNeed++;
			PlayerPrefs.SetInt(getBoxNumNeedKey,getBoxNumNeed);
			Debug.Log("确认一个物品目标,需要物品目标数量 " + getBoxNumNeed);
		}
	}

    public void DecHp()
    {
        hp--;
        if (hp <= 0)
        {
			// Zero scale hides the prop at once, and the object lives 1.5 s more.
			transform.localScale = new Vector3(0,0,0);
            Destroy(gameObject, 1.5f);
        }
    }
    public bool getHpHave()
    {
        if (hp >0)
        {
            return true;
        }
        return false;
    }
	void FixedUpdate()
	{
		if (tag == "Prop_coin") {
			timeUpdate++;
			if (timeUpdate >= 50) {
				autoEat=true;
				GetComponent<Rigidbody> ().mass = 0.1f;
			}
		}
	}
	public void MoveTo(Vector3 v)
	{
		// Moves a seventh of the remaining gap per call, e.g. 1 unit when the prop is 7 away.
		transform.Translate ((v - transform.position)/7, Space.World);
	}
}
