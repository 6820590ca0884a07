/*
 * Moves the player on the ground plane from the WASD keys or from four on-screen button flags,
 * turns it toward the direction of movement, and keeps the camera following at a fixed offset.
 * Keys and flags are both checked in the same frame, so their moves can add up.
 */
using UnityEngine;

public class PlayerAndCameraMove : MonoBehaviour {
	public Transform camear;//摄像机位置

	private bool[] forword;//移动控制
	void Start () {
		forword = new bool[4];
	}

	void Update () {
		if(Input.GetKey (KeyCode.W)){
			MoveF();
		}
		if(Input.GetKey (KeyCode.S)){
			MoveBack();
		}
		if(Input.GetKey (KeyCode.A)){
			MoveLeft();
		}
		if(Input.GetKey (KeyCode.D)){
			MoveRight();
		}
		if(Input.GetKeyDown (KeyCode.Space)){
			Jump();
		}
		////手机操作绑定button，点击移动

		if(forword[0]){
			MoveF();
		}else if(forword[1]){
			MoveBack();
		}
		if(forword[2]){
			MoveLeft();
		}else if(forword[3]){
			MoveRight();
		}
		// The camera keeps its own height and sits 13 units behind the player on z.
		camear.position = new Vector3(transform.position.x,camear.position.y,transform.position.z-13);
	}

	///角色前后左右移动控制
	public void SetForword(int i,bool b){
		forword[i] = b;
	}
	public void SetForwordTrue(int i){
		forword[i] = true;
	}
	public void SetForwordFalse(int i){
		forword[i] = false;
	}

	public void MoveF(){
		// Each call moves 0.1 units, whatever the frame time, and turns the player by at most 30
		// degrees toward the direction of movement.
		transform.Translate(0,0,0.1f,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation (Vector3.forward),30);
	}
	public void MoveBack(){
		transform.Translate(0,0,-0.1f,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation (Vector3.back),30);
	}
	public void MoveLeft(){
		transform.Translate(-0.1f,0,0,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation (Vector3.left),30);
	}
	public void MoveRight(){
		transform.Translate(0.1f,0,0,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation (Vector3.right),30);
	}
	public void Jump(){
		if(transform.position.y<1.6f){//距离可跳跃
			GetComponent<Rigidbody>().AddForce(0,300f,0,ForceMode.Force);
		}
		
	}
}
