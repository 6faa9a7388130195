using System.IO;
using UnityEngine;

public class saveScript : MonoBehaviour {
	
	// Use this for initialization
	virtual public void Start () {
		
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
	
	virtual public void Awake () {
		
	}
	
	virtual public void saveEvent () {
		// The relative path resolves against the working directory, and FileMode.Create empties
		// any existing file.
		var sfs = new FileStream("save.dat",FileMode.Create,FileAccess.ReadWrite); //ファイルを開く
		var bw = new BinaryWriter(sfs); //ファイル書き出し用のオブジェクトを生成
		// The file holds 30 ints in a fixed order: score, combo and n for tiers 1 through 10. Any
		// reader must use the same order.
		bw.Write(statusScript.st1); //statusScriptの各値を書き込む
		bw.Write(statusScript.st1c); //同上
		bw.Write(statusScript.st1n); //同上
		bw.Write(statusScript.st2); //同上
		bw.Write(statusScript.st2c); //同上
		bw.Write(statusScript.st2n); //同上
		bw.Write(statusScript.st3); //同上
		bw.Write(statusScript.st3c); //同上
		bw.Write(statusScript.st3n); //同上
		bw.Write(statusScript.st4); //同上
		bw.Write(statusScript.st4c); //同上
		bw.Write(statusScript.st4n); //同上
		bw.Write(statusScript.st5); //同上
		bw.Write(statusScript.st5c); //同上
		bw.Write(statusScript.st5n); //同上
		bw.Write(statusScript.st6); //同上
		bw.Write(statusScript.st6c); //同上
		bw.Write(statusScript.st6n); //同上
		bw.Write(statusScript.st7); //同上
		bw.Write(statusScript.st7c); //同上
		bw.Write(statusScript.st7n); //同上
		bw.Write(statusScript.st8); //同上
		bw.Write(statusScript.st8c); //同上
		bw.Write(statusScript.st8n); //同上
		bw.Write(statusScript.st9); //同上
		bw.Write(statusScript.st9c); //同上
		bw.Write(statusScript.st9n); //同上
		bw.Write(statusScript.st10); //同上
		bw.Write(statusScript.st10c); //同上
		bw.Write(statusScript.st10n); //同上
		sfs.Seek(0, SeekOrigin.Begin);
		sfs.Dispose(); //ファイルを閉じる
	}
}
