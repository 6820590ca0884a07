/*
 * Relays an enemy's view trigger to its NpcControl. The first entry by an object tagged Player
 * starts the enemy running, each stay passes the distance and the enemy-minus-player direction,
 * and the exit stops it. The Seeing flag ignores repeated entries, as well as stays that come
 * before an entry.
 */
using UnityEngine;

public class NpcSeeCollider : MonoBehaviour {

	private bool Seeing;

	public GameObject thisNpc;
	private NpcControl npcControl;
	// Use this for initialization
	void Awake () {
		npcControl = thisNpc.GetComponent<NpcControl>();
	}
	void Start () {
		Seeing = false;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider other)//玩家进入敌人视野范围
	{
		if(!Seeing){
			if(other.CompareTag("Player")){
				Debug.Log("敌人看到玩家");
				Seeing = true;
				npcControl.SetRun(true);
			}
		}
	}
	void OnTriggerStay(Collider other)//玩家停留于敌人视野范围
	{
		if(Seeing){
			if(other.CompareTag("Player")){
				npcControl.SetStopRange(Vector3.Distance(thisNpc.transform.position,other.transform.position));
				npcControl.Turn(thisNpc.transform.position-other.transform.position);
			}
		}
	}
	void OnTriggerExit(Collider other)//玩家离开敌人视野范围
	{
		if(Seeing){
			if(other.CompareTag("Player")){
				Debug.Log("敌人不再看玩家");
				Seeing = false;
				npcControl.SetRun(false);
			}
		}
	}
}
