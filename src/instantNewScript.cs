using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class instantNewScript : MonoBehaviour {
	public GameObject red; //ブロック赤
	public GameObject blue; //同上青
	public GameObject yellow; //同上黄
	public GameObject green; //同上緑
	public GameObject pirple; //同上
	public GameObject block; //実体
	public GameObject randmBlock; //ランダムブロック
	public GameObject itemTime; //タイムブロック
	public Vector3 vec; //ベクトル
	public int mode; //生成モードを記録則用
	public int yy; //高さ用
	public int p; //保護用
	public GameObject num; //得点表示用

	// Use this for initialization
	virtual public void Start () {
		clickScript.mode = mode; //とりあえずモード取得
		StartCoroutine(fillEvent());
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
	
	public virtual IEnumerator fillEvent(){ //起動直後に指定数ブロック生成
		yield return new WaitForSeconds(0.1f); //起動ズレのため少し待つ
		var i = 0; //増分用
		var r = 0; //ランダム値用
		for(i=0; i<clickScript.yy; i++){ //指定の数生成
			// The result is 0 to mode-1. Only kinds 0 to 4 assign block, so any other kind reuses
			// the previous prefab.
			r = Random.Range(0, mode); //ブロックの種類決め
			blockEvent(r); //ブロック生成機能呼び出し
			// The yy field is separate from clickScript.yy. Initial blocks stack one unit apart,
			// starting from the yy set on this object.
			yy = yy+1; //生成高さを増やす
		}
		// Both flags are released only after every initial block has been placed.
		clickScript.busy = false; //エフェクト順番予約を解除
		clickScript.flag = false; //タップ順番予約を解除
	}
	
	public virtual void blockEvent(int kind){ //引数で指定された種類でブロック生成
		switch(kind){ //指定された種類を生成する
			case 0:
			block = red;
			break;
			case 1:
			block = blue;
			break;
			case 2:
			block = yellow;
			break;
			case 3:
			block = green;
			break;
			case 4:
			block = pirple;
			break;
		}
		vec = new Vector3(transform.position.x, yy, 0); //指定された高さで生成
		Instantiate(block, vec, Quaternion.identity); //ブロック生成
	}
	
	public virtual void instantEvent(){ //ブロック生成機能
		p = p+1; //ブロック消す予約を阻止
		// New blocks go one unit above the height tracked in clickScript.yy.
		vec = new Vector3(transform.position.x, clickScript.yy+1, 0); //ブロック生成位置決め
		var r = Random.Range(0, mode); //ブロックの種類決め
		switch(r){ //指定された種類を生成する
			case 0:
			block = red;
			break;
			case 1:
			block = blue;
			break;
			case 2:
			block = yellow;
			break;
			case 3:
			block = green;
			break;
			case 4:
			block = pirple;
			break;
		}
		// The result is 0 to 59, so the random block and the time block each appear with a chance
		// of 1 in 60.
		r = Random.Range(0, 60);
		switch(r){
			case 1:
			Instantiate(randmBlock, vec, Quaternion.identity);
			break;
			case 2:
			Instantiate(itemTime, vec, Quaternion.identity);
			break;
			default:
			Instantiate(block, vec, Quaternion.identity);
			break;
		}
		p = p-1; //ブロック消す予約を解除
	}
}
