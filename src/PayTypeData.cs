/*
 * Keeps the chosen top-up option. Start restores the saved index and applies it. ChooseType saves
 * the index, moves the selection frame, starts a ten-step grow animation on the shop panel and
 * passes the index to the Android activity's setPayType method.
 */
using UnityEngine;

public class PayTypeData : MonoBehaviour {
	private int chooseId;//当前选择充值金额
	private GameObject shopPanel;//商品界面
	public GameObject buttonKuang;//充值金额选择框
	
	private string payTypeKey = "payType";//选择充值金额存储key

	private int timeUpdate = 0;//充值界面伸缩效果

	void Start () {
		shopPanel = GameObject.Find("ShopPanel(Clone)");
		chooseId = PlayerPrefs.GetInt(payTypeKey,0);
		ChooseType(chooseId);
		
		Debug.Log("chooseId "+chooseId);
	}

	void FixedUpdate () {
		if(timeUpdate>0){//充值界面伸缩效果
			timeUpdate--;
			shopPanel.transform.localScale = new Vector3(1-timeUpdate*0.1f,1-timeUpdate*0.1f,1);
		}
	}

	////选择充值金额
	public void ChooseType(int i){
		chooseId = i;
		// Index 0 puts the frame at x = -85 and index 1 puts it at x = 85.
		buttonKuang.transform.localPosition = new Vector3(-85+i*170,-15,0);
		
		PlayerPrefs.SetInt(payTypeKey,chooseId);
		Debug.Log("chooseId "+chooseId);
		
		timeUpdate = 10;//充值界面伸缩效果
		shopPanel.transform.localScale = new Vector3(0,0,1);//充值界面伸缩效果
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("setPayType",chooseId);//安卓调用，设置充值金额类型
			}
		}
	}
}
