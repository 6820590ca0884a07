/*
 * Drives one enemy. Awake sets hit points and the motion and gun settings from npcType, scales hit
 * points by npcLev, and finds the player by a tag built from the stored hero id. An NpcSeeCollider
 * calls SetRun, SetStopRange and Turn while the player is inside its trigger. Turn aims the gun
 * and sets fireing, and each FixedUpdate moves the body with Run and counts down to Fire. DecHP
 * lowers hp, feeds a boss bar on NpcHead, and on death spawns ruins and coins, hides and destroys
 * the enemy, and updates mission counters in PlayerPrefs that Start increments.
 */
using UnityEngine;

public class NpcControl : MonoBehaviour {

	public enum NpcType 
	{
		NPC_0,NPC_1,NPC_3,NPC_4,NPC_5,NPC_6
	};
	public NpcType npcType;
	/// <summary>
	/// Set in Awake to 0, 1, 3, 4, 5 or 6, following the enum names rather than their positions,
	/// and used only to index npcRuinsScale, whose seven entries cover index 6.
	/// </summary>
	private int NpcTypeId;

	public enum NpcLev 
	{
		common,elite,boss,hostage
	};
	public NpcLev npcLev;

	public bool targerIf;//是否是目标人物
	
	private int targerNumNeed;//当前目标人物需要数量
	private int targerNum;//当前杀死目标人物数量
	/// <summary>
	/// These PlayerPrefs keys are shared by every enemy instance, so the needed and killed counts
	/// add up across all enemies in the scene.
	/// </summary>
	private string targerNumNeedKey = "targer_Num_Need";
	private string targerNumKey = "targer_Num";
	private string mapIdKey = "map_Id";
	private string missIdKey = "miss_Id";

	public GameObject Bullet_Npc;//子弹
	public GameObject npcDiePart;//敌人死亡残骸
	public GameObject npcCoin;//敌人掉落金币

	private int mapId;//当前地图
	private int missId;//当前关卡

	private float[] npc6GunPosX = new float[]{-1.5f,-1f,1f,1.5f};//npc6枪的位置
	private float[] npc6GunPosY = new float[]{1.8f,2.55f,2.55f,1.8f};
	/// <summary>
	/// Indexed by enum position, so NPC_3 reads entry 2 and NPC_6 reads entry 5.
	/// </summary>
	private int[] npcHps = new int[]{300,350,450,600,400,500};//敌人基础生命值
	private float[] npcRuinsScale = new float[]{0.9f,0.7f,0f,1.1f,1.2f,0.5f,1f};//npc碎片规格化

	private int hp;//敌人生命值  
	private float sp;//敌人移动速度
	private bool running;//是否处于移动状态
	private float turnSp;//敌人转向速度
	private float turnGunSp;//炮塔转向速度
	private bool stopRangeIf;//玩家离敌人是否过近，过近就会停止移动但保留转向
	private float stopRange;//停止移动范围
	
	private bool fireing;//炮塔是否对准玩家，对准玩家就会开火
	private int fireTimeUpdate = 0;//炮塔开火时间累积
	private int fireWait;//炮塔开火间隔
	public GameObject GunTower;//炮塔本身
	private float eulerAnglesY;//炮塔与玩家的角度差
	private int gunId = 0;//开火用，记录 当前轮流到谁开火了
	private int gunNum;//一组开火的炮塔数量
	private Quaternion bulletQ;//子弹角度轻微修改用四元数

	private GameObject player;
	private int heroId;
	private PlayerControl playerControl;
	private PlayerSeeCollider playerSeeCollider;

	private GameObject hpLine;
	// Use this for initialization
	void Awake () 
	{
		missId = PlayerPrefs.GetInt(missIdKey,0);
		mapId = PlayerPrefs.GetInt(mapIdKey,0);
		
		switch(npcType)
		{
			////敌人  由pc正常朝玩家方向前进
			case NpcType.NPC_0:{//敌人类型1
				// Each enemy gets its base value, plus the base per map, plus a fifth of the base
				// per mission, using integer division; base 300 with mapId 1 and missId 7 gives
				// 300 + 300 + 2100/5 = 1020.
				hp = npcHps[0]+ npcHps[0]*mapId+ npcHps[0]*missId/5;
				sp = 0.05f;
				turnSp = 1.1f;
				stopRange = 2;//停止移动范围
				NpcTypeId = 0;
			}break;
			////炮塔  pc隐藏，固定炮塔轮流朝玩家方向发射子弹
			case NpcType.NPC_1:{//敌人类型2
				hp = npcHps[1]+ npcHps[1]*mapId+ npcHps[1]*missId/5;
				turnGunSp = 0.5f;
				fireWait = 10;
				stopRange = 0;//停止移动范围
				gunNum = 2;//一组gun数量
				NpcTypeId = 1;
			}break;
			////装甲车  pc朝玩家方向前进，玩家可见后，炮塔朝玩家方向发射子弹
			case NpcType.NPC_3:{//敌人类型3
				hp = npcHps[2]+ npcHps[2]*mapId+ npcHps[2]*missId/5;
				sp = 0.08f;
				turnSp = 1.3f;
				turnGunSp = 1.5f;
				stopRange = 9;//停止移动范围
				fireWait = 50;
				gunNum = 1;//一组gun数量
				NpcTypeId = 3;
			}break;
			////坦克  pc朝玩家方向前进，玩家可见后，炮塔朝玩家方向发射子弹
			case NpcType.NPC_4:{//敌人类型4
				hp = npcHps[3]+ npcHps[3]*mapId+ npcHps[3]*missId/5;
				sp = 0.08f;
				turnSp = 0.95f;
				turnGunSp = 1.3f;
				stopRange = 12;//停止移动范围
				fireWait = 60;
				gunNum = 1;//一组gun数量
				NpcTypeId = 4;
			}break;
			////超级坦克  pc朝玩家方向前进，玩家可见后，炮塔朝玩家方向发射子弹
			case NpcType.NPC_5:{//敌人类型5
				hp = npcHps[4]+ npcHps[4]*mapId+ npcHps[4]*missId/5;
				sp = 0.12f;
				turnSp = 10;
				turnGunSp = 2.4f;
				stopRange = 6;//停止移动范围
				fireWait = 40;
				gunNum = 1;//一组gun数量
				NpcTypeId = 5;
			}break;
			////超级群发塔  炮塔轮流朝玩家方向发射子弹
			case NpcType.NPC_6:{//敌人类型6
				hp = npcHps[5]+ npcHps[5]*mapId+ npcHps[5]*missId/5;
				sp = 0.1f;
				turnSp = 1.25f;
				turnGunSp = 1.9f;
				stopRange = 8;//停止移动范围
				fireWait = 6;
				gunNum = 4;//一组gun数量
				NpcTypeId = 6;
			}break;
		}

		// This runs after the type switch, so the multiplier applies to the value already scaled
		// by map and mission; an elite NPC_0 from the example above has 3060.
		switch(npcLev)
		{
			case NpcLev.common:break;//兵级  生命正常
			case NpcLev.elite:{//精英 生命3倍
				hp = hp *3;
			}break;
			case NpcLev.boss:{//boss  生命10倍
				hp = hp *10;
				hpLine = GameObject.Find("NpcHead");
			}break;
			case NpcLev.hostage:break;//人质  生命正常
		}

		heroId = PlayerPrefs.GetInt("hero_Id",0);//记录主角
		player = GameObject.FindGameObjectWithTag("player_"+heroId);
		playerControl = player.GetComponent<PlayerControl>();
		playerSeeCollider = player.GetComponentsInChildren<PlayerSeeCollider>()[0];

		running = false;
		stopRangeIf = false;
		fireTimeUpdate = 0;
		fireing = false;
		gunId = 0;
	}
	void Start () {
		// On mission 0, each enemy with targerIf set adds one to the stored number needed, and
		// DecHP later compares the stored kill count against it.
		if(missId == 0){//准备需要的任务目标数量
			if(targerIf){
				targerNumNeed = PlayerPrefs.GetInt(targerNumNeedKey,0);
				targerNumNeed++;
				PlayerPrefs.SetInt(targerNumNeedKey,targerNumNeed);
				Debug.Log("确定一个目标,需要目标数量 "+targerNumNeed);
			}
		}else if(missId == 1 || missId == 3 || missId==5){
			targerNumNeed = PlayerPrefs.GetInt(targerNumNeedKey,0);
			targerNumNeed++;
			PlayerPrefs.SetInt(targerNumNeedKey,targerNumNeed);
			Debug.Log("确定一个目标,需要目标数量 "+targerNumNeed);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Both steps run on the fixed physics step, so sp is a distance per step and fireWait is
		// counted in steps.
		Run();//角色移动处理
		FireUpdate();//是否收到开火计时控制
	}

	public void SetRun(bool b){
		running = b;
		if(!b){
			// Losing sight also stops the fire countdown, since FireUpdate only counts while
			// fireing is true.
			fireing = false;
		}
	}
	public void SetStopRange(float f){//检测玩家与敌人距离，角色不能紧贴玩家（pc模式下被打死）
		// NPC_1 has stopRange 0, so a distance can never be below it and stopRangeIf stays false.
		if(f<stopRange){
			stopRangeIf = true;
		}else{
			stopRangeIf = false;
		}
	}

	////角色移动处理
	private void Run(){
		// NPC_1 has no case here and never moves. The others move along local -z because Turn
		// faces them away from the player, so this step carries them toward the player.
		if(running && !stopRangeIf){//处于running状态而且主角与玩家距离不偏近
			switch(npcType)
			{
				case NpcType.NPC_0:transform.Translate(0,0,-sp,Space.Self);break;
				case NpcType.NPC_3:transform.Translate(0,0,-sp,Space.Self);break;
				case NpcType.NPC_4:transform.Translate(0,0,-sp,Space.Self);break;
				case NpcType.NPC_5:transform.Translate(0,0,-sp,Space.Self);break;
				case NpcType.NPC_6:transform.Translate(0,0,-sp,Space.Self);break;
				
			}
			
		}
	}
	
	/// <summary>
	/// runForward is the enemy position minus the player position. This is called on each trigger
	/// stay and turns the body by at most turnSp degrees and the gun by at most turnGunSp degrees
	/// per call.
	/// </summary>
	public void Turn(Vector3 runForward){
		if(running && !stopRangeIf){
			// NPC_1 never sets turnSp, so it stays 0 and this rotates its body by zero degrees.
			transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation (runForward),turnSp);//移动者转向
		}
		if(running){//炮塔计算
			switch(npcType)
			{
				case NpcType.NPC_1:
				case NpcType.NPC_3:
				case NpcType.NPC_4:
				case NpcType.NPC_5:
				case NpcType.NPC_6:{
					GunTower.transform.rotation = Quaternion.RotateTowards(GunTower.transform.rotation,Quaternion.LookRotation (player.transform.position-GunTower.transform.position),turnGunSp);
					// The difference of yaw angles is wrapped into -180..180.
					eulerAnglesY = Mathf.DeltaAngle(Quaternion.LookRotation (player.transform.position-GunTower.transform.position).eulerAngles.y, GunTower.transform.rotation.eulerAngles.y);
		
					// Example: a target yaw of 350 and a gun yaw of 3 give a difference of 13, so
					// fireing stays false until the gun turns to within 5 degrees.
					if(Mathf.Abs(eulerAnglesY) < 5){//炮塔角度小于5开始开火
						fireing = true;
					}else{
						fireing = false;
					}
				}break;	
				
			}
		}
	}

	/// <summary>
	/// fireTimeUpdate is not reset when fireing turns off, so the count resumes where it stopped;
	/// with fireWait 10, Fire runs on every tenth fixed step while the gun is aimed.
	/// </summary>
	private void FireUpdate(){//炮塔开火计时
		if(fireing){
			fireTimeUpdate++;
			if(fireTimeUpdate >= fireWait){
				fireTimeUpdate = 0;
				Fire();//开火！
			}
		}
	}

	private void Fire(){//开火处理
		switch(npcType)
		{
		case NpcType.NPC_1:{//固定炮塔开火
			Debug.Log("固定攻击塔开火");
			
			// gunId alternates between 0 and 1 for this type, giving barrel offsets of x = -0.85
			// and x = 0.85.
			Vector3 position1 = GunTower.transform.TransformPoint(new Vector3(-0.85f+gunId*1.7f,1.9f,1.8f));
			// Each quaternion component is shifted by a random amount between -0.05 and 0.05,
			// which scatters shots around the gun's facing.
			bulletQ = new Quaternion(GunTower.transform.rotation.x-0.05f+Random.value/10f,GunTower.transform.rotation.y-0.05f+Random.value/10f,GunTower.transform.rotation.z-0.05f+Random.value/10f,GunTower.transform.rotation.w-0.05f+Random.value/10f);
			GameObject bullet1 =  Instantiate(Bullet_Npc,position1,bulletQ); 	
			bullet1.GetComponent<Rigidbody>().AddForce(bullet1.transform.TransformDirection(0,0,1)*10,ForceMode.Impulse);
		}break;	
		case NpcType.NPC_3:{//装甲车开火
			Debug.Log("装甲车开火");
			Vector3 position3 = GunTower.transform.TransformPoint(new Vector3(0,0.072f,0.04f));
			GameObject bullet3 =  Instantiate(Bullet_Npc,position3,GunTower.transform.rotation); 	
			bullet3.GetComponent<Rigidbody>().AddForce(bullet3.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
		}break;	
		case NpcType.NPC_4:{//坦克开炮
			Debug.Log("坦克开炮");
			Vector3 position4 = GunTower.transform.TransformPoint(new Vector3(0,0.085f,0.24f));
			GameObject bullet4 =  Instantiate(Bullet_Npc,position4,GunTower.transform.rotation); 	
			bullet4.GetComponent<Rigidbody>().AddForce(bullet4.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
		}break;	
		case NpcType.NPC_5:{//超级坦克开炮
			Debug.Log("超级坦克开炮");
			Vector3 position5 = GunTower.transform.TransformPoint(new Vector3(0,1.5f,0f));
			GameObject bullet5 =  Instantiate(Bullet_Npc,position5,GunTower.transform.rotation); 	
			bullet5.GetComponent<Rigidbody>().AddForce(bullet5.transform.TransformDirection(0,0,1)*6,ForceMode.Impulse);
		}break;	
		case NpcType.NPC_6:{//超级群发塔开火
			Debug.Log("超级群发塔开火");
			// gunId cycles from 0 to 3 here, so the four shots of a round come from the four
			// points in npc6GunPosX and npc6GunPosY.
			Vector3 position6 = GunTower.transform.TransformPoint(new Vector3(npc6GunPosX[gunId],npc6GunPosY[gunId],1.2f));
			bulletQ = new Quaternion(GunTower.transform.rotation.x-0.05f+Random.value/10f,GunTower.transform.rotation.y-0.05f+Random.value/10f,GunTower.transform.rotation.z-0.05f+Random.value/10f,GunTower.transform.rotation.w-0.05f+Random.value/10f);
			GameObject bullet6 =  Instantiate(Bullet_Npc,position6,bulletQ); 	
			bullet6.GetComponent<Rigidbody>().AddForce(bullet6.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
		}break;		
		}
		gunId = (gunId+1)%gunNum;
	}

	public void DecHP(int i){//敌人掉血，死亡后的处理
		Debug.Log("敌人减血 "+i);
		hp -=i;
		switch(npcLev)
		{
			
			case NpcLev.common:break;
			case NpcLev.elite:;break;
			case NpcLev.boss:{
				// hp + i is the value before this hit. NpcHead takes it as its maximum only on the
				// first call, and setHpLine then subtracts the same i.
				hpLine.GetComponent<NpcHead>().init(hp+i);
				hpLine.GetComponent<NpcHead>().setHpLine(i);
			}break;
			case NpcLev.hostage:;break;
		}

		if(hp<=0){//敌人死亡，进行后续处理
			Debug.Log("敌人死亡");
			hp = 0;
			sp = 0;
			running = false;
			fireing = false;
			
			// Destruction is delayed by two seconds; meanwhile the tag is changed and the scale is
			// set to zero further down.
			Destroy(gameObject,2f);
			gameObject.tag = "NPC_death";
			playerControl.SetSee(false);
			playerSeeCollider.SetSee(false);

			GameObject diePart = Instantiate(npcDiePart,new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),transform.rotation);
			// Ruins are sized by NpcTypeId, for example 1.2 for NPC_5, and are parented to the
			// enemy's parent so they are not destroyed along with the enemy.
			diePart.transform.localScale = new Vector3(npcRuinsScale[NpcTypeId],npcRuinsScale[NpcTypeId],npcRuinsScale[NpcTypeId]);
			diePart.transform.parent = this.transform.parent;
			Destroy(diePart,3f);
			
			// Eight coins are placed on a circle of radius 2 around the enemy, one every 45
			// degrees and one unit above it.
			for(int id = 0;id<8;id++){//金币掉落
				Vector3 position = new Vector3(transform.position.x+Mathf.Cos(id*45*Mathf.Deg2Rad)*2,transform.position.y+1f,transform.position.z+Mathf.Sin(id*45*Mathf.Deg2Rad)*2);
				bulletQ = Quaternion.LookRotation(Vector3.forward);
				// The vertical impulse is always 10, while x and z each get a random sign and a
				// magnitude of Random.value + 1.
				Vector3 coinForce = new Vector3(((int)(Random.value*2)*2-1)*(Random.value+1),10,((int)(Random.value*2)*2-1)*(Random.value+1));
				GameObject coinGO = Instantiate(npcCoin ,position,bulletQ); 
				coinGO.GetComponent<Rigidbody>().AddForce(coinGO.transform.TransformDirection(coinForce),ForceMode.Impulse);
				coinGO.transform.parent = this.transform.parent;
			}
			transform.localScale = new Vector3(0,0,0);//npc0是本体隐藏
			
			if(missId == 6 && npcLev == NpcLev.boss){//第7关，需要打死大Boss
				GameObject gameControler = GameObject.FindGameObjectWithTag("MainCamera");
				gameControler.GetComponent<GameDate>().GameOk();
			}

			if(missId == 0){//第1关，需要一定数量目标人物
				if(targerIf){
					targerNum = PlayerPrefs.GetInt(targerNumKey,0);
					targerNum++;
					PlayerPrefs.SetInt(targerNumKey,targerNum);
					Debug.Log("一个目标死亡,死亡目标 "+targerNum);
					// GameOk is reached once the kill count reaches the number that Start added up
					// for this mission.
					if(targerNum >=	PlayerPrefs.GetInt(targerNumNeedKey,0)){//第一关奖励
						GameObject gameControler = GameObject.FindGameObjectWithTag("MainCamera");
						gameControler.GetComponent<GameDate>().GameOk();
					}
				}
			}else if(missId == 1 || missId == 3 || missId == 5){
				targerNum = PlayerPrefs.GetInt(targerNumKey,0);
				targerNum++;
				PlayerPrefs.SetInt(targerNumKey,targerNum);
				Debug.Log("一个目标死亡,死亡目标 "+targerNum);
				if(targerNum >=	PlayerPrefs.GetInt(targerNumNeedKey,0)){//任务完成奖励
					GameObject gameControler = GameObject.FindGameObjectWithTag("MainCamera");
					gameControler.GetComponent<GameDate>().GameOk();
				}
			}
			
			// Every kill adds to a persistent total, whatever the mission or level.
			string achiKey = "achiDate_0";
			int achi_0 = PlayerPrefs.GetInt(achiKey,0)+1;
			PlayerPrefs.SetInt(achiKey,achi_0);
		}
	}

	public bool GetHpHave(){//敌人是否存活
		if(hp>0){
			return true;
		}else{
			return false;
		}
	}

	public bool GetRunning(){//敌人是否处于移动状态
		return running;
	}
}
