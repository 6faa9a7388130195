/*
 * Runs a falling block that, when selectEvent arrives with 0, adds 10 to clickScript.timeTest,
 * notifies its column object and destroys itself; it falls and tracks its column the same way as
 * the other blocks.
 */
using UnityEngine;
using System.Collections;

public class blockTimeBehaviour : MonoBehaviour {
	public bool flag;
	public bool dFlag;
	public Material red,blue,yellow,green,pirple,grey,magic;
	public GameObject image,eff,effColor,effStone,effMagic;
	public int num;
	public GameObject ins;
	public int nn;
	void Start () {
		nn = 1;
		StartCoroutine (fallStep ());
	}
	void Update () {
		num = (int)transform.position.x;
		switch(num){
		case -6:
			ins = GameObject.Find("x-6");
			break;
		case -5:
			ins = GameObject.Find("x-5");
			break;
		case -4:
			ins = GameObject.Find("x-4");
			break;
		case -3:
			ins = GameObject.Find("x-3");
			break;
		case -2:
			ins = GameObject.Find("x-2");
			break;
		case -1:
			ins = GameObject.Find("x-1");
			break;
		case 0:
			ins = GameObject.Find("x0");
			break;
		}
	}
	IEnumerator fallStep(){
		yield return new WaitForSeconds (0.05f);
		RaycastHit hit;
		if(!Physics.Raycast(transform.position,Vector3.down,out hit,1,256)&&!clickScript.busy){
			Vector3 pos = transform.position;
			pos.y -= 1;
			transform.position = pos;
		}
		nextFall ();
	}
	void nextFall(){
		StartCoroutine (fallStep ());
	}
	
	void selectEvent(int a){
		// Forwarded calls from neighbouring floods pass 1 and are ignored, so this block is never
		// removed as part of a chain.
		if(a==0){
			clickScript.timeTest+=10;
			ins.SendMessage("instantEvent");
			Destroy(this.gameObject);}
	}
	/// <summary>
	/// itemEvent still removes the block, while stone, colour and magic messages leave it
	/// unchanged.
	/// </summary>
	void itemEvent(){
			Destroy(this.gameObject);
	}
	void stonEvent(){
	}
	void colorEvent(){
	}
	void magicEvent(){
	}
}
