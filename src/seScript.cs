using System.Collections;
using UnityEngine;

public class seScript : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () {
		// se is either 0 or 1, so turning it off mutes the sound.
		audio.volume = statusScript.se;
		StartCoroutine(destroyEvent());
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
	
	public virtual IEnumerator destroyEvent(){
		// Five seconds of sound playback before the object is removed.
		yield return new WaitForSeconds(5); //音なるから消していいよ
		Destroy(gameObject);
	}
}
