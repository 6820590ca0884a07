/*
 * Plays the AudioSource on voice element i; PlayerControl uses indices 0 to 3.
 */
using UnityEngine;
//人-听读

public class PlayerSpeak : MonoBehaviour {

	public GameObject[] voice;//开场白		主角	听读音频
	void Awake () 
	{
	}
	public void Speak(int i)
	{
		voice[i].GetComponent<AudioSource>().Play();
	}
	void Start () 
	{
	}
	

	void Update () 
	{
	}
}
