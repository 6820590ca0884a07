using UnityEngine;

/// <summary>
/// Plays the AudioSource after timeWait frames. Play() plays immediately only when there is no
/// delay set.
/// </summary>
public class PlaySound : MonoBehaviour {
	public int timeWait;//特效延后播放时间

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(timeWait>0){
			timeWait --;
			// Fires once, on the frame the countdown reaches zero.
			if(timeWait == 0){
				GetComponent<AudioSource>().Play();
			}
		}
	}

	public void Play(){//播放特效
		if(timeWait == 0){
			GetComponent<AudioSource>().Play();
		}
	}
}
