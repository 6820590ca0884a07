/*
 * Hit lowers hp, clamped at 0, and scales the bar's width to hp/hpMax, so 100 minus 30 gives 0.7.
 * At 0 it calls GameOver on the MainCamera's GameDate.
 */
using UnityEngine;
//主角生命条

public class HpLineScript : MonoBehaviour {

	public int hpMax;//满血
	private int hp;//剩余生命值

	void Awake () {
		hp = hpMax;
	}

	//主角被敌人子弹打中
	public void Hit(int ap){
		hp -= ap;
		if(hp < 0){
			hp = 0;
		}
		transform.localScale = new Vector3((float)hp / hpMax, transform.localScale.y, transform.localScale.z);
		Debug.Log ("主角生命 " + hp);
		if(hp == 0){
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameDate> ().GameOver ();
		}
	}
}
