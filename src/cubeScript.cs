/*
 * Keeps scattering textured copies of a prefab around this object, removes each one after five
 * seconds, and spawns four effect prefabs once when clickScript.hp reaches zero. cubeEvent waits
 * one second and spawns one to seven cubes. It then starts itself again through cubeEventRe, so
 * spawning goes on for as long as the object lives.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class cubeScript : MonoBehaviour {
	public GameObject cube;
	public Texture2D t1; //テクスチャ
	public Texture2D t2; //同上
	public Texture2D t3; //同上
	public Texture2D t4; //同上
	public Texture2D t5; //同上
	public Texture2D t6; //同上
	public Texture2D t7; //同上
	public Texture2D t8; //同上
	public bool effFlag; //エフェクトを動かすか
	public GameObject eff1; //破壊演出
	public GameObject eff2; //同上
	public GameObject eff3; //同上
	public GameObject eff4; //同上

	// Use this for initialization
	virtual public void Start () {
		StartCoroutine(cubeEvent());
	}
	
	// Update is called once per frame
	virtual public void Update () {
		// effFlag latches, so the effects are created only on the first frame where hp is at or
		// below zero.
		if(clickScript.hp <= 0 && effFlag != true){
			effFlag = true;
			var position = transform.position;
			position.y = position.y-10;
			Instantiate(eff1, position, Quaternion.identity); //ここから派手なエフェクト
			Instantiate(eff2, position, Quaternion.identity);
			Instantiate(eff3, position, Quaternion.identity);
			Instantiate(eff4, position, Quaternion.identity);
		}
	}
	
	public virtual IEnumerator cubeEvent(){
		var i = 0; //カウンタ用
		var cnt = 0; //何回ブロックを生成するか
		var pos = new Vector3(); //生成位置
		var rot = new Vector3(); //回転角度
		// Random.Range with ints leaves out the upper bound, so cnt is 1 to 7, and r below is 1 to
		// 8, which matches every texture case.
		cnt = Random.Range(1, 8); //カウント設定
		yield return new WaitForSeconds(1);
		while(i<cnt){
			pos.x = Random.Range(-50, 50); //x座標をランダムに
			pos.z = Random.Range(-50, 50); //z座標をランダムに
			pos.y = 0; //y座標を戻す
			rot.x = Random.Range(-89, 90); //ｘ軸の回転角度
			rot.y = Random.Range(-89, 90); //y軸の回転角度
			rot.z = Random.Range(-89, 90); //z軸の回転角度
			// x, y and z are all overwritten at the top of each pass, so this offset never piles
			// up across iterations.
			pos = pos + transform.position; //生成位置に削除立方体の位置を足す
			var obj = (GameObject)Instantiate(cube, pos, Quaternion.Euler(rot.x, rot.y, rot.z)); //ブロック生成
			var r = Random.Range(1, 9); //テクスチャ選択のためのランダム値
			switch(r){
				case 1:
				obj.renderer.material.mainTexture = t1; //テクスチャ貼り付け
				break;
				case 2:
				obj.renderer.material.mainTexture = t2;
				break;
				case 3:
				obj.renderer.material.mainTexture = t3;
				break;
				case 4:
				obj.renderer.material.mainTexture = t4;
				break;
				case 5:
				obj.renderer.material.mainTexture = t5;
				break;
				case 6:
				obj.renderer.material.mainTexture = t6;
				break;
				case 7:
				obj.renderer.material.mainTexture = t7;
				break;
				case 8:
				obj.renderer.material.mainTexture = t8;
				break;
			}
			StartCoroutine(deathEvent(obj)); //5秒後の破壊演出開始
			i = i+1; //カウントを増やして終了
		}
		// Starts a fresh coroutine instead of looping here, and this one then ends.
		cubeEventRe(); //もう一度生成を繰り返す
	}
	
	public virtual void cubeEventRe(){
		StartCoroutine(cubeEvent()); //ブロック生成機能とくてーん
	}
	
	public virtual IEnumerator deathEvent(GameObject obj){
		yield return new WaitForSeconds(5);
		Destroy(obj); //指定されたオブジェクトを破壊
	}
}
