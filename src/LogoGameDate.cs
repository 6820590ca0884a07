/*
 * On first launch, seeds PlayerPrefs with the starting save data: hero visibility, hero locks,
 * stats and skills, equipment, currencies, stamina and its start time, sign-in, mission rewards,
 * map, achievements and settings. A flag key guards this, so the defaults are written once and
 * later launches keep the stored values. Each key array and its value array are parallel and
 * indexed the same way. After that, FixedUpdate counts about three seconds and then loads
 * CoverScene. Two string-taking methods parse their argument as an int and apply it to the audio
 * volume or the stored network-type setting.
 */
using UnityEngine;


public class LogoGameDate : MonoBehaviour {

	/// <summary>
	/// Seconds accumulated by FixedUpdate. It is reset in Awake on every launch and again when the
	/// scene switch fires.
	/// </summary>
	private float times;
	
	/// <summary>
	/// Never assigned in this class, so it keeps the int default 0, and Awake stores that 0 as the
	/// starting map value.
	/// </summary>
	private int mapCan;
	
	//hero_Id
	private string heroIdKey = "hero_Id";
	//显示0  不显示1
	private int heroId = 2;
	
	//头像解锁
	//heroOpen_0
	private string[] heroOpenKey = new string[]{"heroOpen_0","heroOpen_1","heroOpen_2","heroOpen_3"};
	//锁起1   没锁0   
	private int[] heroOpen= new int[]{0,0,1,0};
	
	//英雄属性
	//hero_0_Ap
	private string[][] heroDateKey = new string[][]{
		new string[]{"hero_0_Ap","hero_0_Dp","hero_0_Sp"},
		new string[]{"hero_1_Ap","hero_1_Dp","hero_1_Sp"},
		new string[]{"hero_2_Ap","hero_2_Dp","hero_2_Sp"},
		new string[]{"hero_3_Ap","hero_3_Dp","hero_3_Sp"},
		};
	//元帅0   奶妈1  坦克2   兵长3
	private int[][] heroDate= new int[][]{
		new int[]{20,20,20},
		new int[]{14,13,13},
		new int[]{10, 10, 10},
		new int[]{18, 18, 14}
		};
                                      
	
	//英雄技能
	//heroSkill_0_0
	private string[][] heroSkillKey = new string[][]{
		new string[]{"heroSkill_0_0","heroSkill_0_1","heroSkill_0_2","heroSkill_0_3"},
		new string[]{"heroSkill_1_0","heroSkill_1_1","heroSkill_1_2","heroSkill_1_3"},
		new string[]{"heroSkill_2_0","heroSkill_2_1","heroSkill_2_2","heroSkill_2_3"},
		new string[]{"heroSkill_3_0","heroSkill_3_1","heroSkill_3_2","heroSkill_3_3"}
		};
	//元帅0   奶妈1  坦克2   兵长3
	//0 1 : 未解锁 可升级
	private int[][] heroSkill = new int[][]{
		new int[]{2,1,1,1},
		new int[]{0,1,0,1},
		new int[4],
		new int[]{2,2,2,0}
		};

	//装备等级

	private string[] equipLevKey = new string[]{"equipLev_0","equipLev_1","equipLev_2","equipLev_3","equipLev_4"};
	//装备数量
	private string[] equipNumKey = new string[]{"equipNum_0","equipNum_1","equipNum_2","equipNum_3","equipNum_4"};
	
	
	//金币购买
	private string goldKey0 = "gold_0";
	
	private string goldKey1 = "gold_1";
	
	//钻石购买
	private string diamandKey0 = "diamand_0";
	
	private string diamandKey1 = "diamand_1";
	
	//当前体力数
	private string foodKey = "food";
	
	//最大体力数
	private string foodMaxKey = "foodMax";
	
	
	//当前金币数
	private int goldNum0 = 855;
	//当前金币数
	private int goldNum1 = 145;
	
	//当前钻石数
	private int diamandNum0 = 2;
	
	//当前钻石数
	private int diamandNum1 = 3;

		//当前体力数
	private int foodKeyNum0 = 30;
	
	//最大体力数
	private int foodKeyNum1 = 60;
	
	//体力阶段结束时间
	private string timeDayLastKey = "timeDayLast";
	//日期
	private string timeHourLastKey = "timeHourLast";
	//时
	private string timeMinuteLastKey = "timeMinuteLast";
	//分
	private string timeSecondLastKey = "timeSecondsLast";
	
	


	//是否签到 0没有  1签过
	private string signIfKey = "signIf";
	//签到天数
	private string daysSignKey = "daysSign";
	//最近签到时间
	private string signDayLastKey = "signDayLast";

	
	//任务奖励
	//0剩余任务数  1 3 5 7 11 13 15
	//2生命3攻击符4金币扔5钻石6解锁英雄
	private string[][] missDateKey = new string[][]{
		new string[]{"missDate_0_0","missDate_0_1","missDate_0_2","missDate_0_3","missDate_0_4","missDate_0_5","missDate_0_6"},
		new string[]{"missDate_1_0","missDate_1_1","missDate_1_2","missDate_1_3","missDate_1_4","missDate_1_5","missDate_1_6"},
		new string[]{"missDate_2_0","missDate_2_1","missDate_2_2","missDate_2_3","missDate_2_4","missDate_2_5","missDate_2_6"},
		new string[]{"missDate_3_0","missDate_3_1","missDate_3_2","missDate_3_3","missDate_3_4","missDate_3_5","missDate_3_6"},
		new string[]{"missDate_4_0","missDate_4_1","missDate_4_2","missDate_4_3","missDate_4_4","missDate_4_5","missDate_4_6"},
		new string[]{"missDate_5_0","missDate_5_1","missDate_5_2","missDate_5_3","missDate_5_4","missDate_5_5","missDate_5_6"}
		};
	//缺省值
	private int[][] missDate= new int[][] {
		new int[]{0,-1,-1,-1,-1,-1,-1},
		new int[]{-1,-1,-1,-1,-1,-1,-1},
		new int[]{-1,-1,-1,-1,-1,-1,-1},
		new int[]{-1,-1,-1,-1,-1,-1,-1},
		new int[]{-1,-1,-1,-1,-1,-1,-1},
		new int[]{-1,-1,-1,-1,-1,-1,-1}
	};
	
	//每日礼包
	private string[] rihoGetKey = new string[]{"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};


	//当前地图
	private string mapCanKey = "mapCan";

	
	//关卡等级
	private string[] achiLevKey = new string[]{"achiLev_0","achiLev_1","achiLev_2","achiLev_3","achiLev_4","achiLev_5","achiLev_6","achiLev_7"};
	//0截计斩获数	1新兵2精英	3士兵4	兵团长	5骑兵	6	机甲	7coobro
	private int[] achiLev = new int[8];
	
	//kill
	private string[] achiDateKey = new string[]{"achiDate_0","achiDate_1","achiDate_2","achiDate_3","achiDate_4","achiDate_5","achiDate_6","achiDate_7"};
	/// <summary>
	/// Both eight-slot arrays are left zero-filled and match the eight keys, so Awake stores 0 for
	/// every achievement level and kill count.
	/// </summary>
	private int[] achiDate = new int[8];
	
	//杀敌时间
	private string achiDayLastKey = "achiDayLast";
	
	
	//加载文件id
	private string loadTextIdKey = "loadTextId";
	
	
	//0无网速1正常
	private string simTypeKey = "simType";
	
	//游戏币
	private string gameCoinKey = "gameCoin";
	
	//引导步数
	private string guideStepKey = "guideStep";
	
	//0未解锁1已解锁2新遍历3遍历完成
	private string payTypeKey = "payType";
	
	void Awake () {
		// GetInt returns 0 when the key is absent, so this block runs only on a fresh save. The
		// flag is set to 1 first, so every later launch skips the block.
		if(PlayerPrefs.GetInt ("gameNumId_12",0) == 0){
			PlayerPrefs.SetInt ("gameNumId_12",1);
			
			//英雄显示
			PlayerPrefs.SetInt(heroIdKey,heroId);
			//上锁
			for(int i = 0 ; i < 4; i++){
				// The loop bound of 4 must match the length of both heroOpenKey and heroOpen, or
				// the indexing throws.
				PlayerPrefs.SetInt(heroOpenKey[i],heroOpen[i]);
			}
			//英雄能力
			for(int i = 0 ; i < 4; i++){
				for(int j = 0 ; j < 3; j++){
					// Row i is a hero, and column j is one of its three stats, matching the Ap, Dp
					// and Sp key suffixes.
					PlayerPrefs.SetInt(heroDateKey[i][j],heroDate[i][j]);
				}
			}
			//英雄技能
			for(int i = 0 ; i < 4; i++){
				for(int j = 0 ; j < 4; j++){
					// Row 2 of heroSkill is new int[4], so that hero's four skill entries are all
					// stored as 0.
					PlayerPrefs.SetInt(heroSkillKey[i][j],heroSkill[i][j]);
				}
			}
			
			//装备初始化
			for(int i = 0 ; i < 5; i++){
				// Every slot starts at level 1 with count 0. The next statement then raises slot
				// 0's count to 500, so it must come after this loop.
				PlayerPrefs.SetInt (equipLevKey[i],1);
				PlayerPrefs.SetInt (equipNumKey[i],0);
			}
			
			//物品初始化
			PlayerPrefs.SetInt (equipNumKey[0],500);
			
			//rihoGet_0
			for(int i = 0 ; i < 7; i++){
				PlayerPrefs.SetInt(rihoGetKey[i],0);
			}
			// This replaces the 0 the loop just wrote to the last daily-gift key, so it must stay
			// after the loop.
			PlayerPrefs.SetInt ("rihoGet_6",-1);
			
			//游戏币和钻石
			PlayerPrefs.SetInt(goldKey0,goldNum0);
			PlayerPrefs.SetInt(goldKey1,goldNum1);
			PlayerPrefs.SetInt(diamandKey0,diamandNum0);
			PlayerPrefs.SetInt(diamandKey1,diamandNum1);
			//体力
			PlayerPrefs.SetInt (foodKey,foodKeyNum0);
			PlayerPrefs.SetInt (foodMaxKey,foodKeyNum1);
			
			//签到参数
			PlayerPrefs.SetInt(signIfKey,0);
			PlayerPrefs.SetInt(daysSignKey,0);
			// Stores the day-of-year before today. On the first day of a year this gives 0.
			PlayerPrefs.SetInt(signDayLastKey,System.DateTime.Now.DayOfYear-1);
			
			//体力赋值
			if(foodKeyNum0 < foodKeyNum1){
				// With the defaults 30 and 60 this test is true, so the stamina start time is
				// recorded as separate day-of-year, hour, minute and second values.
				PlayerPrefs.SetInt(timeDayLastKey,System.DateTime.Now.DayOfYear);
				PlayerPrefs.SetInt(timeHourLastKey,System.DateTime.Now.Hour);
				PlayerPrefs.SetInt(timeMinuteLastKey,System.DateTime.Now.Minute);
				PlayerPrefs.SetInt(timeSecondLastKey,System.DateTime.Now.Second);
			}
			
			//任务奖励初始化
			for(int i=0 ; i < 6 ; i++){
				for(int j=0 ; j < 7 ; j++){
					// Only entry 0 of row 0 starts at 0, and all other 41 mission entries start at
					// -1.
					PlayerPrefs.SetInt(missDateKey[i][j],missDate[i][j]);
				}
			}
			
			//地图解锁
			PlayerPrefs.SetInt (mapCanKey,mapCan);
			
			//积分赋值
			for(int i=0 ; i < 8 ; i++){
				PlayerPrefs.SetInt (achiLevKey[i],achiLev[i]);
				PlayerPrefs.SetInt (achiDateKey[i],achiDate[i]);
			}
			
			//杀敌时间清理
			PlayerPrefs.SetInt (achiDayLastKey,0);
			
			//当前加载文件
			PlayerPrefs.SetInt (loadTextIdKey,0);
			
			
			//0无网速  1正常
			PlayerPrefs.SetInt (simTypeKey,0);
			
			
			//游戏币
			PlayerPrefs.SetInt (gameCoinKey,0);
			
			//当前引导步数
			PlayerPrefs.SetInt (guideStepKey,0);
			
			//0未解锁1已解锁2新遍历3遍历完成
			PlayerPrefs.SetInt(payTypeKey,0);
		}
		
		// This reset sits outside the first-launch block, so the three-second count restarts on
		// every launch.
		times = 0;
	}
	
	void Start () {
		
	}
	
	void  SetAudioVolume ( string  s  ){
		// int.Parse accepts only whole-number text: "1" gives volume 1.0, while "0.5" throws a
		// FormatException.
		AudioListener.volume = int.Parse( s );
	}
	
	void SetSimType(string s) {
		// Replaces the 0 stored on first launch with the parsed value.
		PlayerPrefs.SetInt (simTypeKey,int.Parse(s));
	}
	
	void FixedUpdate (){
		if(times < 3){
			// Time.deltaTime inside FixedUpdate is the fixed timestep, so times counts game
			// seconds. With a 0.02 step, about 150 steps pass before CoverScene loads.
			times += Time.deltaTime;
		}else{
			times = 0;
			Application.LoadLevel ("CoverScene");
		}
	}
}
