using UnityEngine;
using UnityEngine.EventSystems;			//	点击事件可能用到的方法

public class BulletGo : MonoBehaviour, IPointerClickHandler {

	public GameObject bullet;		//	需要发射的子弹的预置体
	public Transform player;		//	需要将子弹移动到指定位置的摇杆按键变量

	private Vector3 playerV;		//	投掷手雷的方位变量
	private Quaternion playerQ;		//	子弹初始方向的变量(没使用)

	// Use this for initialization
	void Start () {
		Debug.Log ("BulletGo");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//	发射子弹的方法
	void Fire(int i){
		// The spawn point is 1.5 units ahead of the stick transform, in its local space.
		playerV = player.TransformPoint (Vector3.forward * 1.5f);
		//	克隆子弹，并定位到摇杆按键
		GameObject bulletGo = Instantiate (bullet, playerV, player.rotation);

		Debug.Log ("player.rotation:"+player.rotation);
		bulletGo.GetComponent<Rigidbody> ().AddForce (1000, 0, 1000, ForceMode.Force);
	}

	//	鼠标点击事件的发射子弹方法
	public void OnPointerClick(PointerEventData eventData)
	{
		Fire (0);
	}
}
