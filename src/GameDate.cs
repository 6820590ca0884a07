/*
 * Ends the battle only once: the first call to GameOk or GameOver passes that outcome to the
 * hero's PlayerControl and sets its gameOkOrOver flag, and any later call of either does nothing.
 */
using UnityEngine;
//战斗控制: 任务完成或失败

public class GameDate : MonoBehaviour {

	private string heroIdKey = "hero_Id";
	private int heroId;
	private PlayerControl playerControl;

	private bool gameEnd;//战斗是否已结束

	void Awake () {
		heroId = PlayerPrefs.GetInt (heroIdKey, 0);
		//在CameraMove改标签之前找到主角
		playerControl = GameObject.FindGameObjectWithTag ("player_" + heroId).GetComponent<PlayerControl> ();
	}

	//任务完成
	public void GameOk(){
		if(!gameEnd){
			gameEnd = true;
			playerControl.GameOk ();
			playerControl.gameOkOrOver = true;
			Debug.Log ("任务完成");
		}
	}

	//任务失败
	public void GameOver(){
		if(!gameEnd){
			gameEnd = true;
			playerControl.GameOver ();
			playerControl.gameOkOrOver = true;
			Debug.Log ("任务失败");
		}
	}
}
