using System.Collections;
using UnityEngine;

public class seScript : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () {
		audio.volume = statusScript.se;
		StartCoroutine(a());
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
	
	public virtual IEnumerator a(){
		yield return new WaitForSeconds(5); //音なるから消していいよ
		Destroy(gameObject);
	}
}
