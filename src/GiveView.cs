/*
 * SetType scales the view at the given index to 1 and all others to 0, so an index outside the
 * array hides every one; SetNum writes the count as ×n.
 */
using UnityEngine;
using UnityEngine.UI;
//奖励视图

public class GiveView : MonoBehaviour {

	public GameObject[] giveTypeView;	//	各奖励类型视图 0金币 5钻石
	public GameObject giveNumText;		//	奖励数量

	//	显示奖励类型, 其余缩为0隐藏
	public void SetType(int i){
		for (int id = 0; id < giveTypeView.Length; id++) {
			if (id == i) {
				giveTypeView [id].transform.localScale = new Vector3 (1, 1, 1);
			} else {
				giveTypeView [id].transform.localScale = new Vector3 (0, 0, 1);
			}
		}
	}

	//	显示奖励数量
	public void SetNum(int n){
		giveNumText.GetComponent<Text> ().text = "×" + n;
	}
}
