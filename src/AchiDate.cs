/*
 * Runs an eight-entry achievement panel whose claim levels and progress are read from PlayerPrefs.
 * Start binds each entry's views by name, derives its current target from its level, and shows
 * either the claim button or the progress block. getAchi raises the level, repeats the same target
 * calculation, pays the reward into PlayerPrefs and spawns a popup. Claimable counts are kept per
 * group of four and shown by AchiTextView.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiDate : MonoBehaviour {

	public GameObject objGiveView;	//	奖励视图预置体
	private GameObject obj;			//	奖励视图

	public GameObject[] achiText;	//	各成就完成状态视图
	/// <summary>
	/// Each pair is a prefix and suffix placed around the target number, indexed by achievement
	/// like the other eight-entry arrays.
	/// </summary>
	private string[][] AchiNeedText = new string[][] {	//	各成就完成内容描述
		new string[]{"消灭","名敌军"},new string[]{"使用","次医疗箱"},
		new string[]{"投掷","颗手雷"},new string[]{"发射","枚火箭弹"},
		new string[]{"进行","次升级"},new string[]{"完成","场战斗"},
		new string[]{"完成第","关"},new string[]{"完成第","张地图"}
	};
	private string[] achiLevKey = new string[] {//	成就完成状态的标签数组
		"achiLev_0","achiLev_1","achiLev_2","achiLev_3",
		"achiLev_4","achiLev_5","achiLev_6","achiLev_7"
	};		
	private int[] achiLev = new int[8];					//	成就完成状态数组
	private string[] achiDateKey = new string[] {		//	已有进度数的标签数组
		"achiDate_0","achiDate_1","achiDate_2","achiDate_3",
		"achiDate_4","achiDate_5","achiDate_6","achiDate_7"
	};			
	private int[] achiDate = new int[8];				//	已有进度数数组
	private string goldKey0 = "gold_0";					//	收集金币的标签
	private string goldKey1 = "gold_1";					//	金币总数的标签
	private string diamandKey0 = "diamand_0";			//	收集钻石的标签
	private string diamandKey1 = "diamand_1";			//	钻石总数的标签

	/// <summary>
	/// 0 pays gold and 1 pays diamonds; giveNum holds the amount at the same index.
	/// </summary>
	private int[] giveType = new int[] {0,1,0,1,0,1,0,1};			//	奖励类型数组
	private int[] giveNum = new int[] {								//	奖励类型数量
		500, 5, 500, 5,	750, 8, 750, 30
	};	

	private GameObject[] needNumText = new GameObject[8];	//	成就描述视图
	private GameObject[] getButton = new GameObject[8];		//	领取按钮视图
	private GameObject[] haveNumText = new GameObject[8]; 	//	成就进度视图

	/// <summary>
	/// Index 0 counts achievements 0 to 3 and index 1 counts 4 to 7, chosen by i/4.
	/// </summary>
	private int[] achiCanNum = new int[2];					//	可领取的成就数目

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 8; i++) {
			achiLev [i] = PlayerPrefs.GetInt (achiLevKey [i], 0);
			achiDate [i] = PlayerPrefs.GetInt (achiDateKey [i], 0);

			//	绑定视图
			needNumText[i] = GameObject.Find("Need_"+i).gameObject;
			getButton[i] = GameObject.Find("GiveButton_"+i).gameObject;
			haveNumText[i] = GameObject.Find("Have_"+i).gameObject;

			//	初始化描述
			int m = 1;
			// The first four targets double from 10 per level (level 2 gives 10*4 = 40), the next
			// two grow by 5 (level 2 gives 15), and the last two grow by 1 (level 2 gives 3).
			switch (i) {
			case 0:
				m = GetNum (10, achiLev [i]);
				break;
			case 1:
				m = GetNum (10, achiLev [i]);
				break;
			case 2:
				m = GetNum (10, achiLev [i]);
				break;
			case 3:
				m = GetNum (10, achiLev [i]);
				break;
			case 4:
				m = 5 * (achiLev [i] + 1);
				break;
			case 5:
				m = 5 * (achiLev [i] + 1);
				break;
			case 6:
				m = achiLev [i] + 1;
				break;
			case 7:
				m = achiLev [i] + 1;
				break;
			}

			needNumText[i].GetComponent<Text>().text = AchiNeedText[i][0] + m + AchiNeedText[i][1];
			haveNumText[i].GetComponent<Text>().text = achiDate[i] +"/"+ m;

			// Zero x and y scale hides a view without disabling it; a finished entry hides its
			// progress block and counts toward its group.
			if(achiDate[i] < m){		//	成就未完成
				getButton[i].transform.localScale = new Vector3(0,0,1);
			}else{						//	成就完成
				haveNumText [i].transform.parent.localScale = new Vector3 (0, 0, 1);
				achiCanNum[i/4]++;
			}
		}
		AchiTextView (0);
		AchiTextView (1);
	}
	
	//	领取成就方法
	public void getAchi(int i){
		// The level is saved first, so the target below comes from the new level.
		achiLev [i]++;
		PlayerPrefs.SetInt (achiLevKey[i], achiLev [i]);

		int m = 1;
		switch (i) {
		case 0:
			m = GetNum (10, achiLev [i]);
			break;
		case 1:
			m = GetNum (10, achiLev [i]);
			break;
		case 2:
			m = GetNum (10, achiLev [i]);
			break;
		case 3:
			m = GetNum (10, achiLev [i]);
			break;
		case 4:
			m = 5 * (achiLev [i] + 1);
			break;
		case 5:
			m = 5 * (achiLev [i] + 1);
			break;
		case 6:
			m = achiLev [i] + 1;
			break;
		case 7:
			m = achiLev [i] + 1;
			break;
		}

		needNumText[i].GetComponent<Text>().text = AchiNeedText[i][0] + m + AchiNeedText[i][1];
		haveNumText[i].GetComponent<Text>().text = achiDate[i] +"/"+ m;

		// Only a shortfall against the new target restores the unfinished look and lowers the
		// group count; if progress still meets it, the button stays and the entry can be claimed
		// again.
		if(achiDate[i] < m){		//	未达到下一级成就的目标
			getButton[i].transform.localScale = new Vector3(0,0,1);
			haveNumText [i].transform.parent.localScale = new Vector3 (1, 1, 1);
			achiCanNum[i/4]--;
			AchiTextView (i / 4);
		} 
		if (giveType [i] == 0) {	//	奖励金币
			// Gold is split across two keys that together grow by giveNum: for 500, gold_0 gains
			// 212 and gold_1 gains 288; diamonds below split the same way with 3 to diamand_1.
			PlayerPrefs.SetInt (goldKey0, PlayerPrefs.GetInt (goldKey0, 0) + giveNum[i] - 288);
			PlayerPrefs.SetInt (goldKey1, PlayerPrefs.GetInt (goldKey1, 0) + 288);

			CreateGiveView (0, giveNum[i]);
		} else if (giveType [i] == 1) {		//	奖励钻石
			PlayerPrefs.SetInt (diamandKey0, PlayerPrefs.GetInt (diamandKey0, 0) + giveNum[i] - 3);
			PlayerPrefs.SetInt (diamandKey1, PlayerPrefs.GetInt (diamandKey1, 0) + 3);

			CreateGiveView (5, giveNum[i]);
		}
	}

	//	计算成就目标数
	private int GetNum(int num, int lev){
		int a = 1;
		// Doubles lev times, giving num * 2^lev; lev 0 returns num unchanged.
		for (int i = 0; i < lev; i++) {
			a *= 2;
		}
		return num * a;
	}

	//	生成奖励视图
	private void CreateGiveView(int i,int n){
		//	克隆预制体
		obj = Instantiate (objGiveView);	
		//	将克隆体挂载到Canvas中
		obj.transform.parent = GameObject.Find ("Canvas").transform;
		//	设置相对位置
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		// Assigning transform.parent keeps the world position, so local position and scale are
		// reset to center the popup at unit size.
		obj.transform.localScale = new Vector3 (1, 1, 1);
		//	设置视图显示
		obj.GetComponent<GiveView> ().SetType (i);
		obj.GetComponent<GiveView> ().SetNum (n);
	}

	//	成就进度显示
	private void AchiTextView(int i){
		// With nothing claimable, the badge's parent is hidden by zero scale.
		if (achiCanNum [i] > 0) {
			achiText [i].GetComponent<Text> ().text = string.Empty + achiCanNum [i];
			achiText [i].transform.parent.localScale = new Vector3 (1, 1, 1);
		} else {
			achiText [i].transform.parent.localScale = new Vector3 (0, 0, 1);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
