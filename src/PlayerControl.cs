/*
 * Drives the player character. Awake reads the hero's speed from PlayerPrefs, and Start turns
 * saved equipment levels into launch impulses. Input and sensor scripts then call the public
 * methods to move, turn, aim, animate and fire. Fire and SuperFire store the muzzle position in
 * playerV, and bullet and particle shots also store their spread rotation in bulletQ; FireFire and
 * SoundFire reuse both fields. setSuperMode switches to a tank mode with its own turret, camera
 * and UI layout, and FixedUpdate counts down that mode's timer.
 */
using UnityEngine;
[RequireComponent(typeof(Animator))]
//人物-控制

public class PlayerControl : MonoBehaviour {
    /// <summary>
    /// heroId indexes heroDateSpeedKey, so the stored hero_Id must be 0 to 3.
    /// </summary>
    int heroId;

	Vector3 playerV;
	Quaternion bulletQ;
    float speed;       		  //速度
    public GameObject Gun;		  //枪
    public GameObject Rocket;	  //火箭（游戏开始隐藏）
	public GameObject Bullet;     //子弹
    public GameObject Bullet_1;   //粒子
    public GameObject Bullet_fire;//粒子-特效火焰
	public GameObject Sound_fireGo;//武器火炮射声音
    public GameObject Bomb;       //手雷
    public GameObject BigBullet;  //火箭
	public GameObject blowPart;   //闪光火
	public bool gameOkOrOver;     //游戏状态

    bool Seeing;        //是否发现（影响人物移动角色）
	Animator thisAnimator;//动画控制
    /// <summary>
    /// Counts fixed steps from the start; the opening line is spoken only when the count equals
    /// 100.
    /// </summary>
    int timeUpdate;     //人物讲话时间

    string[] equipLevKey = new string[]{"equipLev_0","equipLev_1","equipLev_2","equipLev_3" };
	/// <summary>
	/// Launch impulses: index 0 for bullets and particles, 1 for grenades, 2 for cannon shells,
	/// including SuperFire's.
	/// </summary>
	float[] fireA = new float[3];//人物发子弹力道

    string[] heroDateSpeedKey = new string[]{"hero_0_Sp","hero_1_Sp","hero_2_Sp","hero_3_Sp" };

    bool superMode;     //是否超级坦克模式
    /// <summary>
    /// Remaining fixed steps of tank mode; 1500 is about 30 seconds at Unity's default 0.02 s fixed
    /// step.
    /// </summary>
    int timeUpdateSuper;//超级坦克时间
    public GameObject superTank;        //超级坦克
    public GameObject superTankGunTower;//超级坦克炮塔
    public GameObject heroCamera;//人物摄像机
    // Use this for initialization
    void Awake () {
        thisAnimator = GetComponent<Animator>();

        heroId=PlayerPrefs.GetInt("hero_Id",0);

        // Each upgrade level adds 0.001: level 0 gives (0+17)*0.01 = 0.17, level 10 gives
        // (1+17)*0.01 = 0.18 units per move call.
        speed = (PlayerPrefs.GetInt(heroDateSpeedKey[heroId],0)*0.1f+17)*0.01f;
	}
	void Start () {
        Seeing = false;
		Rocket.GetComponent<Renderer>().enabled = false;
		int e=PlayerPrefs.GetInt(equipLevKey[0],0);
		fireA [0] = e * 0.1f + 4;//人物发子弹力道  4.0  4.1  4.2 -- 4.9
		int e1=PlayerPrefs.GetInt(equipLevKey[2],0);
		fireA [1] = e1 * 0.4f + 16;//人物发手雷/火箭力道小 16 16.4 16.8 -- 19.6
		int e2=PlayerPrefs.GetInt(equipLevKey[3],0);
		fireA [2] = e2 * 0.8f + 36;//人物发手雷/火箭力道大 36 36.8 37.6 -- 43.2
		Debug.Log("fireA[0] "+fireA [0]);
		Debug.Log("fireA[1] "+fireA [1]);
		Debug.Log("fireA[2] "+fireA [2]);
    }
	void FixedUpdate () 
	{
		timeUpdate++;
		if (timeUpdate == 100) {
			GetComponentInChildren<PlayerSpeak> ().Speak (0);
		}
        if (superMode)
        {
            // Reaching 0 ends tank mode through setSuperMode(false), which also restores the
            // camera and UI.
            if (timeUpdateSuper > 0)
            {
                timeUpdateSuper--;
                if (timeUpdateSuper <= 0)
                {
                    setSuperMode(false);
                }
            }

            // While no target is seen, the turret swings back toward the body's heading by at most
            // 1 degree per step.
            if (!Seeing) {
				superTankGunTower.transform.rotation = Quaternion.RotateTowards(superTankGunTower.transform.rotation, transform.rotation, 1f);
			}
        }
	}
	//虚拟者动画播放状态
	public void SetAnimater(int i)
    {
        // Shows the gun, the rocket or neither to match state i, then passes i to the Animator's
        // "index" parameter; other values leave the renderers unchanged but still reach the
        // Animator.
        if (!gameOkOrOver)
        {
            switch (i)
            {
                case 2://动画状态-有人开枪
                case 4://动画状态-GameOver
                case 5://动画状态-GameOk
                    Gun.GetComponent<Renderer>().enabled = false;
                    Rocket.GetComponent<Renderer>().enabled = false;
                    break;
                case 0://动画状态-停
                case 1://动画状态-跑
                    Gun.GetComponent<Renderer>().enabled = true;
                    Rocket.GetComponent<Renderer>().enabled = false;
                    break;
                case 3://动画状态-有人开枪
                      Gun.GetComponent<Renderer>().enabled = false;
                    Rocket.GetComponent<Renderer>().enabled = true;
                    break;
            }
            thisAnimator.SetInteger("index", i);
        }
    }
    public void SetAnimaterGameOk(bool b)
    {
        if (!gameOkOrOver)
        {
            thisAnimator.SetBool("gameOk", b);
        }
    }
    public void SetAnimaterRun(bool b)
    {
        if (!gameOkOrOver)
        {
            thisAnimator.SetBool("run",b);
           
        }
    }
    /// <summary>
    /// GameOk and GameOver set the state even when gameOkOrOver is true, and they leave the gun and
    /// rocket renderers as they are.
    /// </summary>
    public void GameOk()
    {
        thisAnimator.SetInteger("index", 5);
        GetComponentInChildren<PlayerSpeak>().Speak(2);
    }
  
    public void GameOver()
    {
        thisAnimator.SetInteger("index", 4);
        GetComponentInChildren<PlayerSpeak>().Speak(1);
    }
	//人物控制移动
	public void SetPlayerPosition(Vector3 runForward)
	{
        // In tank mode only runForward.z counts, applied at half speed along the body's own
        // forward axis, and steering is left to SetPlayerRotate. Otherwise x and z move the player
        // in world space, e.g. z = 1 at speed 0.17 moves 0.17 units along world z.
        if (!gameOkOrOver)
        {
            if (superMode)
            {
                transform.Translate(0,0,runForward.z * speed / 2,Space.Self);
            }
            else
            {
                transform.Translate(runForward.x * speed, 0, runForward.z * speed, Space.World);
            }
        }
	}

    public void SetPlayerRotate(Vector3 runForward)
    {
        if (!gameOkOrOver) {
            // Free turning is skipped while a target is seen, so SetPlayerSeeingRotate alone sets
            // the heading then. In tank mode runForward.x is added to the yaw in degrees each
            // call; otherwise the body turns toward runForward by up to 30 degrees per call.
            if (!Seeing)
            {
                if (superMode)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + runForward.x, transform.eulerAngles.z);
                }
                else
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(runForward), 30f);
                }
            }
        }
    }
    public void SetPlayerSeeingRotate(Vector3 runForward) 
	{
		if (!gameOkOrOver) 
		{
			if (Seeing) 
			{
                // Outside tank mode the whole body faces the target; in tank mode only the turret
                // turns, so the body can still be steered.
                if (!superMode)
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(runForward), 30f);
                }
                else
                {
                    float v;
                    // The difference of Euler y values is wrapped into -180..180, so headings either
                    // side of 0/360 are near.
                    v = Mathf.DeltaAngle(Quaternion.LookRotation(runForward).eulerAngles.y, superTankGunTower.transform.rotation.eulerAngles.y);
                    
                    // Example: with the target bearing 30 and the turret at 0, DeltaAngle gives
                    // -30, so the turret turns 1 degree toward the target. At bearing 90 it gives
                    // -90, and the turret stays put.
                    if(Mathf.Abs(v)<60)//限制超级坦克炮塔转角
                    {
                        superTankGunTower.transform.rotation = Quaternion.RotateTowards(superTankGunTower.transform.rotation, Quaternion.LookRotation(runForward), 1f);
                    }


                }
            }
		}
	}
    public void SetSee(bool b)
    {
        Seeing = b;
    }

    /// <summary>
    /// 人物发子弹
    /// </summary>
    /// <param name="i">0 子弹、4粒子、2手雷、3火炮</param>
    public void Fire(int i)
    {
        if (!gameOkOrOver)
        {
            switch (i)
            {
                case 0://子弹
				
				playerV = transform.TransformPoint(new Vector3(0.3f, 1.4f, 1.3f));
				// Each quaternion component is shifted by a random amount between -0.05 and 0.05
				// to spread the shots; the result stays in bulletQ for FireFire and SoundFire.
				bulletQ = new Quaternion(transform.rotation.x - 0.05f + Random.value / 10, transform.rotation.y - 0.05f + Random.value / 10, transform.rotation.z - 0.05f + Random.value / 10, transform.rotation.w - 0.05f + Random.value / 10);
				GameObject bullets = Instantiate(Bullet, playerV, bulletQ);
				// The bullet gets an impulse of fireA[0] along its own spread forward axis and is
				// removed after 0.25 s, which bounds its range.
				bullets.GetComponent<Rigidbody>().AddForce(bullets.transform.TransformDirection(0, 0, 1)*fireA[0], ForceMode.Impulse);
				Destroy(bullets, 0.25f);

				GameObject blowTx = Instantiate (blowPart, playerV, transform.rotation);
				blowTx.transform.parent = transform;
				Destroy (blowTx, 0.25f);

                    break;
                case 4://粒子
				
				playerV = transform.TransformPoint(new Vector3(0.3f, 1.4f, 1.3f));
				// Works like a bullet shot but with half the spread (±0.025) and 0.8 of the force.
				bulletQ = new Quaternion(transform.rotation.x-0.025f + Random.value / 20, transform.rotation.y - 0.025f+ Random.value / 20, transform.rotation.z - 0.025f + Random.value / 20, transform.rotation.w - 0.025f + Random.value / 20);
				GameObject bullet_1 = Instantiate(Bullet_1, playerV, bulletQ);
				bullet_1.GetComponent<Rigidbody>().AddForce(bullet_1.transform.TransformDirection(0, 0, 0.8f) * fireA[0], ForceMode.Impulse);
				Destroy(bullet_1, 0.2f);

				GameObject blowTx1 = Instantiate (blowPart, playerV, transform.rotation);
				blowTx1.transform.parent = transform;
				Destroy (blowTx1, 0.2f);
				
				break;
                case 2://手雷

    			// Grenades and cannon shells leave bulletQ as it is, so a later FireFire or
    			// SoundFire uses the rotation of the last bullet or particle shot.
    			playerV = transform.TransformPoint(new Vector3(0, 1.7f, 0.4f));
				GameObject bomb = Instantiate(Bomb, playerV, transform.rotation);
				// The direction (0, 0.45, 1) tilts the throw upward and has a length of about 1.1,
				// so the impulse is about 1.1 × fireA[1], e.g. 17.5 at level 0.
				bomb.GetComponent<Rigidbody>().AddForce(bomb.transform.TransformDirection(0, 0.45f, 1) * fireA[1], ForceMode.Impulse);
                    GetComponentInChildren<PlayerSpeak>().Speak(3);

                    break;
                case 3://火炮

                    playerV = transform.TransformPoint(new Vector3(0, 1.4f, 1.4f));
                        GameObject bigBullet = Instantiate(BigBullet, playerV, transform.rotation);
                        bigBullet.GetComponent<Rigidbody>().AddForce(bigBullet.transform.TransformDirection(0, 0, 1) * fireA[2], ForceMode.Impulse);

					GameObject blowTx2 = Instantiate (blowPart, playerV, transform.rotation);
					blowTx2.transform.parent = transform;
					Destroy (blowTx2, 0.5f);
                        break;
            }
        }

	}
	//人物发火焰
	public void FireFire()
	{
		// Reuses playerV and bulletQ from the most recent Fire or SuperFire call, so it must be
		// called after a shot.
		GameObject fires = Instantiate(Bullet_fire, playerV, bulletQ);
		Destroy(fires, 1.2f);
	}
	//子弹/炮击音发送
	public void SoundFire()
	{
		GameObject fireSound = Instantiate (Sound_fireGo, playerV, bulletQ);
		fireSound.transform.parent = transform;
		Destroy (fireSound, 3.5f);
	}





    /// <summary>
    /// 超级坦克
    /// </summary>
    public void setSuperMode(bool b)
    {
        // Turning tank mode on shows the tank and moves the camera back and up. It also raises the
        // camera's depth so it draws over cameras of lower depth. FirePanel moves off screen, and
        // the super-fire button, radar and star get scale 1. Turning it off reverses each change
        // and hides those items with zero x and y scale. Every named object must exist in the
        // scene, because GameObject.Find returns null otherwise.
        if (b)
        {
            superMode = true;
            timeUpdateSuper = 1500;
            superTank.SetActive(true);
            heroCamera.transform.localPosition = new Vector3(0, 4.68f, -5.43f);
            heroCamera.transform.localEulerAngles = new Vector3(14.5f,0,0);
            heroCamera.GetComponent<Camera>().depth = 3;
            GameObject.Find("FirePanel").transform.localPosition = new Vector3(1500, -210, 0);
            GameObject.Find("SuperfireButton").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("SuperfireButton").transform.localPosition = new Vector3(1112, -421, 0);
            GameObject.Find("RadarSuper").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("ImageSuperStar").transform.localScale = new Vector3(1, 1, 1);
            // Clears aiming; PlayerSeeCollider sets it again on the next step while it still sees
            // its target.
            Seeing = false;
        }
        else
        {
            superMode = false;
            timeUpdateSuper = 0;
            superTank.SetActive(false);
            heroCamera.transform.localPosition = new Vector3(-0.47f, 1.52f, -0.17f);
            heroCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
            heroCamera.GetComponent<Camera>().depth = -2;
            GameObject.Find("FirePanel").transform.localPosition = new Vector3(490, -210, 0);
            GameObject.Find("SuperfireButton").transform.localScale = new Vector3(0, 0, 1);
            GameObject.Find("SuperfireButton").GetComponent<FireButton>().setDowning(false);
            GameObject.Find("SuperfireButton").transform.localPosition = new Vector3(2000, 2000,0);
            GameObject.Find("RadarSuper").transform.localScale = new Vector3(0, 0, 1);
            GameObject.Find("ImageSuperStar").transform.localScale = new Vector3(0, 0, 1);
        }
    }
    /// <summary>
    /// 超级坦克发射火箭炮
    /// </summary>
    public void SuperFire()
    {
        
        // Fires from the turret muzzle at 1.8 times the cannon impulse, e.g. 1.8 × 36 = 64.8 at
        // level 0, with gravity on. Only playerV is updated here, not bulletQ.
        playerV = superTankGunTower.transform.TransformPoint(new Vector3(0, 0.072f, 0.04f));
        GameObject bigBullet = Instantiate(BigBullet, playerV, superTankGunTower.transform.rotation);
        bigBullet.GetComponent<AudioSource>().Stop();
        bigBullet.GetComponent<Rigidbody>().useGravity=true;
        bigBullet.GetComponent<Rigidbody>().AddForce(bigBullet.transform.TransformDirection(0, 0, 1.8f) * fireA[2], ForceMode.Impulse);

        GameObject blowTx2 = Instantiate(blowPart, playerV, superTankGunTower.transform.rotation);
        blowTx2.transform.parent = transform;
        Destroy(blowTx2, 0.25f);
    }

}
