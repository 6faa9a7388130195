/*
 * Shows a rising score label: numberEvent stores the value and sets flg, Update moves the label in
 * viewport space and prints n, and the object destroys itself half a second later.
 */
using System.Collections;
using UnityEngine;

public class NumberScript : MonoBehaviour {
	public Vector2 pos;
	public Vector3 spos;
	public int n;
	public int flg;
	public float PosMove;

	virtual public void Start () {
		pos = Camera.main.WorldToViewportPoint(transform.position);
		spos = transform.position;
		
		PosMove = Time.deltaTime;
	}
	
	virtual public void Update () {
		pos = Camera.main.WorldToViewportPoint(spos);
		// Grows by 0.001 each frame, so after 60 frames the label sits 0.06 above its 0.1 offset.
		PosMove = PosMove + 0.001f;
		
		var tp = transform.position;
		tp.x = pos.x; 
		tp.y = pos.y + 0.1f + PosMove;
		transform.position = tp;
		
		if(flg == 1){guiText.text = string.Empty + n;}
	}
	
	public virtual IEnumerator numberEvent(int number){
		n = number;
		flg = 1;
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
