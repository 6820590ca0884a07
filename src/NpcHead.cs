/*
 * Shows a boss health bar as ten stacked segments. init fixes the maximum once and moves the panel
 * into view. setHpLine subtracts damage, shows the count of full segments, partly fills the
 * current one and empties the ones above it.
 */
using UnityEngine;

public class NpcHead : MonoBehaviour {
	public GameObject[] hpLine;
	public GameObject lineNumText;

	private float hp;
	private float hpMax;
	private int lineNum;
	private int lineNumMax = 10;
	private int lineX;
	private float hpLong = 1;

	private bool inited;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void init(int m){
		if(!inited){
			inited = true;
			hpMax = m;
			hp = hpMax;
			lineX = (int)hpMax/lineNumMax;
			transform.localPosition = new Vector3(0,220,0);
		}
	}

	public void setHpLine(int i){
		hp -=i;
		// Example: hpMax 1000 and hp 730 give lineNum 7, a fill of 0.3 on segment 7, and empty
		// segments 8 and 9.
		lineNum = (int)(lineNumMax*hp/hpMax);
		lineNumText.GetComponent<UnityEngine.UI.Text>().text = "×"+lineNum;
		hpLong = (hp-lineNum*hpMax/lineNumMax)/lineX;
		for(int id = 0;id<lineNumMax;id++){
			if(id == lineNum){
				hpLine[id].GetComponent<UnityEngine.UI.Image>().fillAmount = hpLong;
			}else if(id > lineNum){
				hpLine[id].GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			}
		}
		if(hp<=0){
			transform.localPosition = new Vector3(0,520,0);
		}
	}

}
