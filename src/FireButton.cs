/*
 * While held, fires for the hero found by the tag player_ plus the saved hero_Id, calling Fire or
 * SuperFire once every fireWait physics steps. Ammo counts down and is shown unless it is -1, and
 * at 0 firing stops until AddFireNum adds more.
 */
using UnityEngine;
using UnityEngine.UI;
//武器按键: 按住时连续发射

public class FireButton : MonoBehaviour {

	public int fireId;				//	发射类型 0子弹 4粒子 2手雷 3火炮 (医疗箱没有)
	public bool superFire;			//	超级坦克火箭炮
	public int fireNum = -1;		//	弹药数量 -1为无限
	public int fireWait = 1;		//	发射间隔(物理帧)
	public GameObject fireNumText;	//	弹药数量显示

	private string heroIdKey = "hero_Id";
	private int heroId;
	private PlayerControl playerControl;

	private bool downing;			//	是否按住
	private int timeUpdate;			//	发射计时

	void Awake () {
		heroId = PlayerPrefs.GetInt (heroIdKey, 0);
		playerControl = GameObject.FindGameObjectWithTag ("player_" + heroId).GetComponent<PlayerControl> ();
	}

	//	按下或松开
	public void setDowning(bool b){
		downing = b;
		// Restarting at 0 makes the first step after a press fire at once; fireWait 5 fires on
		// steps 0, 5 and 10.
		timeUpdate = 0;
	}

	void FixedUpdate () {
		if (downing && fireNum != 0) {
			if (timeUpdate % fireWait == 0) {
				if (superFire) {
					playerControl.SuperFire ();
				} else {
					playerControl.Fire (fireId);
				}
				if (fireNum > 0) {
					fireNum--;
					fireNumText.GetComponent<Text> ().text = string.Empty + fireNum;
				}
			}
			timeUpdate++;
		}
	}

	//	拾取弹药箱
	public void AddFireNum(int n){
		fireNum += n;
		fireNumText.GetComponent<Text> ().text = string.Empty + fireNum;
	}
}
