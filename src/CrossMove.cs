using UnityEngine;

using UnityEngine.EventSystems;						//	点击事件需使用

public class CrossMove : MonoBehaviour {

	private GameObject player;						//	玩家对象
	private int heroId;								//	人物ID

	private PlayerControl playerControl;			//	玩家行为控制Controller
	private Vector3 runForward;						//	玩家移动所需要的方向参数

	private float[] screenA;						//	个人手机屏幕参数,保证手指不会越界

	private bool downIng;							//	检测手指是否已点击摇杆按键
	private bool moveIng;							//	检测手指是否已触发退出方式
	private int downIngFingerId;					//	已点击摇杆按键的手指id
	private Transform crossKuang;					//	摇杆背景板结构

	private bool GuideIf;							//	是否让玩家开启帮助提示(带指引效果)

	// Awake is called when the script instance is being loaded.
	void Awake () {
		heroId = PlayerPrefs.GetInt ("hero_Id", 0);
		// Runs in Awake so that it finds the hero before CameraMove.Start destroys the other
		// heroes and retags this one.
		player = GameObject.FindGameObjectWithTag ("player_" + heroId);
		playerControl = player.GetComponent<PlayerControl> ();

		runForward = new Vector3 (0, 0, 0);
	}

	// Use this for initialization
	void Start () {
		// Resets the time scale on scene load, because movement below only runs while timeScale is
		// above 0.9.
		Time.timeScale = 1;
		downIng = false;
		moveIng = false;
		crossKuang = GameObject.Find ("CrossKuang").transform;
	}

	//	设置是否需要提示引导
	public void SetGuideIf(bool b){
		GuideIf = b;
	}

	// Update is called once per frame, so no touch phase is missed
	void Update () {
		if (!GuideIf) {							//	不需要提示引导
			//	遍历屏幕上的所有手指触摸
			for (var i = 0; i < Input.touchCount; i++) {
				var t = Input.GetTouch (i);		//	获取当前手指控制信息结构
				switch (t.phase) {				//	检测当前手指事件类型
				case TouchPhase.Began:			//	手指刚刚接触屏幕
					/*	只要摇杆背景板没有挪动且当前控制摇杆的手指没有点击，
						 * 且点击的位置处于摇杆背景板的范围内，
						 * 则让摇杆背景板放置在手指的触摸处，
						 * 并记录当前手指id
						*/
					if (!downIng && Vector2.Distance (t.position, transform.position) <= 220) {
						downIngFingerId = t.fingerId;
						downIng = true;
						crossKuang.position = t.position;
					}
					break;
				case TouchPhase.Moved:			//	手指在屏幕上移动
				case TouchPhase.Stationary:		//	手指停留在屏幕上未移动
					/*
						 * downIng已经点击为真
						 * 控制摇杆的手指不可变动
						*/
					if (downIng && downIngFingerId == t.fingerId) {
						// Within 40 pixels of the pad centre is a dead zone where the knob follows
						// the finger but the hero stands still.
						if (Vector2.Distance (t.position, crossKuang.position) <= 40) {	//	手指在摇杆板及有效范围内
							moveIng = false;										//	人物停止前进
							playerControl.SetAnimaterRun (false);					//	人物动画为跑步（这里是没跑）

							// The knob offset is clamped to plus or minus 80 pixels on each axis.
							transform.localPosition = new Vector3 (Mathf.Clamp (t.position.x - crossKuang.position.x, -80f, 80f), Mathf.Clamp (t.position.y - crossKuang.position.y, -80f, 80f), 0);
							//	以上为摇杆按键移动
						} else if (Vector2.Distance (t.position, crossKuang.position) <= 240) {	//	手指在摇杆有效且未触发退出事件的范围内
							moveIng = true;
							playerControl.SetAnimaterRun (true);

							transform.localPosition = new Vector3 (Mathf.Clamp (t.position.x - crossKuang.position.x, -80f, 80f), Mathf.Clamp (t.position.y - crossKuang.position.y, -80f, 80f), 0);
							//	以上为摇杆按键移动
							/*
								 * 让人物朝向移动方向
								 * 玩家自身控制后期会进行的工作
							*/
							runForward = new Vector3 (transform.localPosition.x, 0, transform.localPosition.y).normalized;
						} else {				//	手指触发退出事件
							// A finger dragged past 240 pixels releases the stick, but the pad
							// keeps its position until the finger lifts.
							moveIng = false;	//	人物停止前进

							playerControl.SetAnimaterRun (false);

							/* 
								 * downIng设置为假,表示未点击状态
								 * 并且摇杆按键回到原始位置
							*/
							downIng = false;
							transform.localPosition = new Vector3 (0, 0, 0);
						}
					}
					break;
				case TouchPhase.Canceled:		//	系统取消了对该触摸的跟踪
				case TouchPhase.Ended:			//	手指离开屏幕的情况
					/*
						 * 如果离开屏幕的手指是控制摇杆的手指,则调用人物静止的方法
					*/
					if (downIngFingerId == t.fingerId) {
						moveIng = false;
						playerControl.SetAnimaterRun (false);

						/* 
							 * 摇杆按键和摇杆板回到原始位置,
							 * 并将downIng设置为假,表示未点击状态
						*/
						downIng = false;
						transform.localPosition = new Vector3 (0, 0, 0);
						//	以上为摇杆按键移动
						crossKuang.localPosition = new Vector3 (-490, -210, 0);
					}
					break;
				}
			}

			/* 
				 * 如果人物在移动,控制人物移动和转身的始终方向
				 * 仅在游戏未暂停(Time.timeScale大于0.9)时移动
			*/
			if (moveIng && Time.timeScale > 0.9) {
				playerControl.SetPlayerPosition (runForward);
				playerControl.SetPlayerRotate (runForward);
			}
		}
	}
}
