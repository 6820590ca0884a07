/*
 * Runs the in-battle mission panel. Awake reads the map and mission ids, zeroes the battle's
 * progress keys and starts a 5:00 countdown. The first FixedUpdate fills the name, progress and
 * description texts by mission id. After that, progress is re-read from PlayerPrefs every 10 fixed
 * steps, and the countdown drops one second every 50 steps. When it runs out, it calls GameOver on
 * the GameDate component of the object tagged MainCamera.
 */
using UnityEngine;
using UnityEngine.UI;
//0:占领阵地 1:消灭目标 2:收集医疗箱，收集手雷箱 ，收集火箭箱 3:消灭3个目标 4:抵达旗帜
//5:消灭4个目标 6:消灭头目

public class MissDate : MonoBehaviour {
	//基数
	private int timeUpdate;
	
	/// <summary>
	/// Makes FixedUpdate call LateStart exactly once. The texts are therefore filled on the first
	/// fixed step rather than in Awake, which has just zeroed the progress keys.
	/// </summary>
	private bool startBool;
	//map_Id
	private string mapIdKey = "map_Id";
	//miss_Id
	private string missIdKey = "miss_Id";
	//targer_Num_Need
	private string targerNumNeedKey = "targer_Num_Need";
	//targer_Num
	private string targerNumKey = "targer_Num";
	//getBox_Num_Need
	private string getBoxNumNeedKey = "getBox_Num_Need";
	//getBox_Num
	private string getBoxNumKey = "getBox_Num_";
	
	//mapId
	private int mapId;
	//missId
	private int missId;
	//targerNumNeed
	private int targerNumNeed;
	//targerNum
	private int targerNum;
	//getBoxNumNeed
	private int getBoxNumNeed;
	//getBoxNum
	private int getBoxNum;
	
	//任务时间
	private int timeMinute;
	
	/// <summary>
	/// Together with timeMinute, this holds the remaining time. timeOk stays true while the
	/// countdown runs.
	/// </summary>
	private int timeSceond;
	//开始
	private bool timeOk;
	
	
	
	//任务名称
	public GameObject missNameText;
	//数值
	public GameObject missNameDate;
	//倒计时
	public GameObject missTimeDate;
	
	//描述
	public GameObject missText;
	
	void Awake () {
		timeUpdate = 0;
		startBool = true;
		mapId = PlayerPrefs.GetInt (mapIdKey,0);
		missId = PlayerPrefs.GetInt (missIdKey,0);
		//本场战斗的任务计数从0开始
		PlayerPrefs.SetInt (targerNumNeedKey,0);
		PlayerPrefs.SetInt (targerNumKey,0);
		PlayerPrefs.SetInt (getBoxNumNeedKey,0);
		PlayerPrefs.SetInt (getBoxNumKey,0);
		
		timeMinute = 5;
		
		timeSceond = 0;
		
		timeOk = true;
	}
	
	void Start () {
		
	}
	
	public void ReBorn(){
		timeMinute = 5;
		
		timeSceond = 0;
		
		timeOk = true;
		
		// Only seconds of 0 reach this line, so the text always reads "5:00".
		missTimeDate.GetComponent<Text>().text = timeMinute + ":0" + timeSceond;
	}
	
	void LateStart(){
		targerNumNeed = PlayerPrefs.GetInt (targerNumNeedKey,0);
		targerNum = PlayerPrefs.GetInt (targerNumKey,0);
		getBoxNumNeed = PlayerPrefs.GetInt (getBoxNumNeedKey,0);
		getBoxNum = PlayerPrefs.GetInt (getBoxNumKey,0);
		switch(missId){
		case 0:
			missNameText.GetComponent<Text>().text = "占领阵地";
			missNameDate.GetComponent<Text>().text = " ";
			missText.GetComponent<Text>().text = "攻占位于地图中央的敌军指挥部";
			break;
		case 6:
			missNameText.GetComponent<Text>().text = "消灭头目";
			missNameDate.GetComponent<Text>().text = " ";
			missText.GetComponent<Text>().text = "找到并消灭敌军头目";
			break;
		case 4:
			missNameText.GetComponent<Text>().text = "抵达旗帜";
			missNameDate.GetComponent<Text>().text = " ";
			missText.GetComponent<Text>().text = "抵达红旗所在的位置";
			break;
		case 2:
			// The remainder picks the box type. For example, map 4 gives 4 % 3 = 1, which selects
			// grenade boxes.
			if((mapId % 3) == 0){
				missNameText.GetComponent<Text>().text = "收集医疗箱";
				missText.GetComponent<Text>().text = "收集场景内的所有医疗箱";
			}else if((mapId % 3) == 1){
				missNameText.GetComponent<Text>().text = "收集手雷箱";
				missText.GetComponent<Text>().text = "收集场景内的所有手雷箱";
			}else if((mapId % 3) == 2){
				missNameText.GetComponent<Text>().text = "收集火箭箱";
				missText.GetComponent<Text>().text = "收集场景内的所有火箭箱";
			}
			missNameText.GetComponent<Text>().fontSize = 28;
			missNameDate.GetComponent<Text>().text = getBoxNum + "/" + getBoxNumNeed;
			break;
		case 1:
		case 3:
		case 5:
			missNameText.GetComponent<Text>().text = "消灭目标";
			missNameDate.GetComponent<Text>().text = targerNum + "/" + targerNumNeed;
			missText.GetComponent<Text>().text = "消灭场景内的所有敌军";
			break;
		default:
			break;
		}
		// Seconds below 10 get a leading zero, so 4 minutes 7 seconds shows "4:07".
		if(timeSceond < 10){
			missTimeDate.GetComponent<Text>().text = timeMinute + ":0" + timeSceond;
		}else{
			missTimeDate.GetComponent<Text>().text = timeMinute + ":" + timeSceond;
		}
	}
	
	void FixedUpdate () {
		if(startBool){
			startBool = false;
			LateStart();
		}
		//任务进度
		timeUpdate += 1;
		// Only the collected or killed count is re-read here. The needed count keeps the value
		// LateStart read.
		if(timeUpdate % 10 == 0){
			switch(missId){
			case 2:
				getBoxNum = PlayerPrefs.GetInt (getBoxNumKey,0);
				missNameDate.GetComponent<Text>().text = getBoxNum + "/" + getBoxNumNeed;
				break;
			case 1:
			case 3:
			case 5:
				targerNum = PlayerPrefs.GetInt (targerNumKey,0);
				missNameDate.GetComponent<Text>().text = targerNum + "/" + targerNumNeed;
				break;
			default:
				break;
			}
		}
		//任务时间
		if(timeOk){
			// The countdown drops one second per 50 fixed steps, so its speed depends on the fixed
			// timestep rather than on wall-clock time.
			if(timeUpdate % 50 == 0){
				timeSceond -= 1;
				// For example, 1:00 becomes 0:59. From 0:00 the minute would go to -1, so the time
				// is clamped to 0:00 and the countdown stops.
				if(timeSceond < 0){
					timeSceond = 59;
					timeMinute -= 1;
					if(timeMinute < 0){
						timeMinute = 0;
						timeSceond = 0;
						timeOk = false;
					}
				}
				if(timeSceond < 10){
					missTimeDate.GetComponent<Text>().text = timeMinute + ":0" + timeSceond;
				}else{
					missTimeDate.GetComponent<Text>().text = timeMinute + ":" + timeSceond;
				}
				
				
				if(timeOk == false){
					// Because timeOk is now false, this whole block stops running and GameOver is
					// called only once.
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameDate>().GameOver();
				}
			}
			
			// The pulse runs while the displayed seconds are 0, 20 or 40. Step remainders 1–4,
			// 11–14, 31–34 and 41–44 grow the scale, and 6–9, 16–19, 36–39 and 46–49 shrink it.
			// Each group has 16 steps of 0.02, so the scale returns to its start after each
			// 50-step second.
			if(timeSceond % 20 == 0){
				//变大
				if(((timeUpdate % 50) > 0 && (timeUpdate % 50) <5) || ((timeUpdate % 50) > 10 && (timeUpdate % 50) <15) || ((timeUpdate % 50) > 30 && (timeUpdate % 50) <35) || ((timeUpdate % 50) > 40 && (timeUpdate % 50) <45)){
					transform.localScale = new Vector3(transform.localScale.x + 0.02f, transform.localScale.y + 0.02f, 1);
				}else if(((timeUpdate % 50) > 5 && (timeUpdate % 50) <10) || ((timeUpdate % 50) > 15 && (timeUpdate % 50) <20) || ((timeUpdate % 50) > 35 && (timeUpdate % 50) <40) || ((timeUpdate % 50) > 45 && (timeUpdate % 50) <50)){
					transform.localScale = new Vector3(transform.localScale.x - 0.02f , transform.localScale.y - 0.02f , 1);
				}
			}
		}
	}
}
