/*
 * Runs a colour-cycling block: it falls and tracks its column like the plain block, but a
 * selectEvent call with 0 steps its colour instead of matching, while forwarded calls of 1 or more
 * run the same same-tag flood and removal. Stone, colour and magic messages are accepted and
 * ignored.
 */
using UnityEngine;
using System.Collections;

public class blockRandomBehaviour : MonoBehaviour {
	public bool flag;
	public bool dFlag;
	public Material red,blue,yellow,green,pirple,grey,magic;
	public GameObject image,eff,effColor,effStone,effMagic;
	public int num;
	public GameObject ins;
	public int nn;
	void Start () {
		// nn is raised before use, so the first colour step selects case 2, blue.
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
	
	IEnumerator selectEvent(int a){
		Material mt=null;
		GameObject o1=null;
		GameObject o2=null;
		GameObject o3=null;
		GameObject o4=null;
		int i=0;
		i+=a;
		// Only forwarded calls reach the flood; a 0 or negative value falls to the colour cycle
		// below.
		if(i>=1){
			yield return new WaitForSeconds(0.001f);
			if(renderer.material!=null){
				mt = renderer.material;
				renderer.material = null;
				RaycastHit hit4;
				if(Physics.Raycast(transform.position,Vector3.up,out hit4,1,256))
					if(!(transform.position.y>clickScript.yy-1)&&tag==hit4.collider.tag)
					{
						o4 = hit4.collider.gameObject;
						i++;}
				
				RaycastHit hit1;
				if(Physics.Raycast(transform.position,Vector3.down,out hit1,1,256)&&tag==hit1.collider.tag)
				{o1 = hit1.collider.gameObject;i++;}
				RaycastHit hit2;
				if(Physics.Raycast(transform.position,Vector3.left,out hit2,1,256)&&tag==hit2.collider.tag)
				{o2 = hit2.collider.gameObject;i++;}
				RaycastHit hit3;
				if(Physics.Raycast(transform.position,Vector3.right,out hit3,1,256)&&tag==hit3.collider.tag)
				{o3 = hit3.collider.gameObject;i++;}
			}
			if(i==0)renderer.material = mt;
			if(o1!=null)o1.SendMessage("selectEvent",1);
			if(o2!=null)o2.SendMessage("selectEvent",1);
			if(o3!=null)o3.SendMessage("selectEvent",1);
			if(o4!=null)o4.SendMessage("selectEvent",1);
			// A single forwarded call always leaves i at 1 or more, so the block is destroyed even
			// with no matching neighbour of its own.
			if(i!=0&&!flag){
				flag = true;clickScript.chainCnt++;clickScript.chainWait+=0.02f;
				// The effect spawns at this block's own cell, at z -1.
				Instantiate(eff,new Vector3(transform.position.x,transform.position.y,-1),Quaternion.identity);
				ins.SendMessage("instantEvent");
				Destroy(this.gameObject);}	
		}
		else
		{
			// Cycle from the start: blue, yellow, green, then red again when clickScript.mode is 4
			// or less; with a higher mode purple follows green before red.
			nn++;
			switch(nn){
			case 1:
				image.renderer.material=red;
				tag = "red";
				break;
			case 2:
				image.renderer.material=blue;
				tag = "blue";
				break;
			case 3:
				image.renderer.material=yellow;
				tag = "yellow";
				break;
			case 4:
				image.renderer.material=green;
				tag = "green";
				// Setting 0 makes the next step's increment land on case 1, red.
				if(clickScript.mode<=4)nn=0;
				break;
			case 5:
				image.renderer.material=pirple;
				tag = "pirple";
				nn=0;
				break;
			}
		}
	}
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
