using UnityEngine;


public class CameraMove : MonoBehaviour {
	
	private Transform player;		//	记录玩家的transform
	private int heroId;				//	当前人物id
	private bool pause;				//	是否暂停(用于Boss时静止视野,不跟随玩家的移动)

	public GameObject heroBorn;		//	人物出生的位置

	// Use this for initialization
	void Start () {
		heroId = PlayerPrefs.GetInt ("hero_Id", 0);
		Debug.Log ("英雄ID " + heroId);
		//	取消多余的人物预置体
		for (int i = 0; i < 4; i++) {
			if (heroId != i) {
				// Only the chosen hero is kept, so hero_Id must lie in 0-3, and every player_N tag
				// must exist in the scene.
				Destroy (GameObject.FindGameObjectWithTag ("player_" + i));
			}
		}
		player = GameObject.FindGameObjectWithTag ("player_" + heroId).transform;
		// The retag lets enemy projectiles, which check for the Player tag, recognise the
		// surviving hero.
		player.tag = "Player";
		player.position = heroBorn.transform.position;
	}

	// FixedUpdate is called every fixed physics step
	void FixedUpdate () {
		if (!pause) {
			//	让相机跟随玩家的移动
			transform.position = new Vector3 (player.position.x, 13f, player.position.z-12);
		}
	}

	//	是否暂停(用于Boss时静止视野,不跟随玩家的移动)
	public void setPause(bool b){
		pause = b;
	}
}
