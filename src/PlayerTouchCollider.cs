/*
 * Collects the pickups the player touches: crates add charges to one of three fire buttons, and
 * coins add to the saved gameCoin total, each with a burst effect. A pickup counts once because
 * its hp is checked and then spent. In mission 2 each collected target crate raises a saved count.
 * Once the count reaches the saved required total, the level ends as won through GameDate on the
 * main camera.
 */
using UnityEngine;
//主角碰撞器
public class PlayerTouchCollider : MonoBehaviour {

    string[] ColliderPropTag = new string[] { "Prop_1", "Prop_2","Prop_3","Prop_coin" };
	public GameObject boxPart;		//飞出自身组件
    public GameObject boxPartCoin;  //飞出自身金币

	GameObject[] fireButton = new GameObject[3];

	int getBoxNumNeed;//群取道具需求数量
    int getBoxNum;//群取道具数量
    int mapId;
	int missId;
    string getBoxNumNeedKey = "getBox_Num_Need";
    string getBoxNumKey = "getBox_Num_";
	string mapIdKey = "map_Id";
	string missIdKey = "miss_Id";
	string goldKey0 = "gold_0";
	string goldKey1 = "gold_1";
	string gameCoinKey = "gameCoin";

	void Awake () 
	{
		mapId = PlayerPrefs.GetInt(mapIdKey,0);
		missId = PlayerPrefs.GetInt(missIdKey,0);
	}
	// Use this for initialization
	void Start () 
	{
		//按键发射填充按键
		fireButton[0] = GameObject.FindGameObjectWithTag("fireButton_1");
		// The buttons are found by tag once; OnTriggerEnter indexes them directly, so all three
		// tags must exist in the scene.
		fireButton[1] = GameObject.FindGameObjectWithTag("fireButton_2");
		fireButton[2] = GameObject.FindGameObjectWithTag("fireButton_3");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(ColliderPropTag[0]))
        {
            // The hp check stops a crate that is still shrinking from DecHp from being collected
            // again during its last 1.5 s.
            if(other.GetComponent<PropControl>().getHpHave())
            {
                Debug.Log("吃道具-医疗箱");
                fireButton[0].GetComponent<FireButton>().AddFireNum(1);
                // The burst spawns at height 2 over the crate's x and z, at double scale, and is
                // removed after 2 s.
                GameObject bomb = Instantiate(boxPart, new Vector3(other.transform.position.x, 2, other.transform.position.z), other.transform.rotation);
				bomb.transform.localScale = new Vector3(2,2,2);
				Destroy(bomb, 2);
                other.GetComponent<PropControl>().DecHp();
                GetBox(other);
            }
        }
        else if (other.CompareTag(ColliderPropTag[1]))
        {
            if (other.GetComponent<PropControl>().getHpHave())
            {
                Debug.Log("吃道具-手雷箱");
                // Grenade crates give 2 charges; medical and rocket crates give 1.
                fireButton[1].GetComponent<FireButton>().AddFireNum(2);
                GameObject bomb = Instantiate(boxPart, new Vector3(other.transform.position.x, 2, other.transform.position.z), other.transform.rotation);
				bomb.transform.localScale = new Vector3(2,2,2);
				Destroy(bomb, 2);
                other.GetComponent<PropControl>().DecHp();
                GetBox(other);
            }
        }
        else if (other.CompareTag(ColliderPropTag[2]))
        {
            if (other.GetComponent<PropControl>().getHpHave())
            {
				Debug.Log("吃道具-火箭箱");
                fireButton[2].GetComponent<FireButton>().AddFireNum(1);
                    
                GameObject bomb = Instantiate(boxPart, new Vector3(other.transform.position.x, 2, other.transform.position.z), other.transform.rotation);
				bomb.transform.localScale = new Vector3(2,2,2);
				Destroy(bomb, 2);
                other.GetComponent<PropControl>().DecHp();
                GetBox(other);
            }
        }
		else if (other.CompareTag(ColliderPropTag[3]))
		{
			if (other.GetComponent<PropControl>().getHpHave())
			{
				Debug.Log("吃金币");
				// Each coin is worth 1 + mapId, e.g. 4 on map 3.
				PlayerPrefs.SetInt(gameCoinKey,PlayerPrefs.GetInt(gameCoinKey,0)+1+mapId);
				GameObject bomb = Instantiate(boxPartCoin, new Vector3(other.transform.position.x, 2, other.transform.position.z), other.transform.rotation);
				bomb.transform.localScale = new Vector3(2,2,2);
				Destroy(bomb, 2);
				other.GetComponent<PropControl>().DecHp();
				GetBox(other);
			}
		}
    }

    /// <summary>
    /// 收集目标物品
    /// </summary>
    /// <param name="other"></param>
    void GetBox(Collider other)
    {
        // Only mission 2 counts collections, and only for props whose targerIf was set in
        // PropControl.Awake.
        if (missId == 2&&other.GetComponent<PropControl>().targerIf) //是收集物目标
        {
            // The collected count and the required count are both stored in PlayerPrefs. MissDate
            // sets both to 0 when a battle starts.
            getBoxNum= PlayerPrefs.GetInt(getBoxNumKey, 0);
            getBoxNum++;
            PlayerPrefs.SetInt(getBoxNumKey, getBoxNum);
            Debug.Log("收集一个目标，收集数量 " + getBoxNum);
            // Example: with three target crates placed, the need is 3, so the third target pickup
            // wins the level.
            if (getBoxNum >= PlayerPrefs.GetInt(getBoxNumNeedKey, 0)) //收集目标达成
            {
                GameObject gameCon=GameObject.FindGameObjectWithTag("MainCamera");
                gameCon.GetComponent<GameDate>().GameOk();

            }

        }
    }
}
