using System.IO;
using UnityEngine;

public class loadScript : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () {
	
	}
	
	virtual public void Awake () {
		var sfs = new FileStream("save.dat",FileMode.Open,FileAccess.Read); //ファイルを開く
		var br = new BinaryReader(sfs); //ファイル読み込み用のオブジェクトを生成
		sfs.Seek(0, SeekOrigin.Begin); //読み込み位置を先頭にする
		statusScript.st1 = br.ReadInt32(); //値を順に代入
		statusScript.st1c = br.ReadInt32(); //同上
		statusScript.st1n = br.ReadInt32(); //同上
		statusScript.st2 = br.ReadInt32(); //同上
		statusScript.st2c = br.ReadInt32(); //同上
		statusScript.st2n = br.ReadInt32(); //同上
		statusScript.st3 = br.ReadInt32(); //同上
		statusScript.st3c = br.ReadInt32(); //同上
		statusScript.st3n = br.ReadInt32(); //同上
		statusScript.st4 = br.ReadInt32(); //同上
		statusScript.st4c = br.ReadInt32(); //同上
		statusScript.st4n = br.ReadInt32(); //同上
		statusScript.st5 = br.ReadInt32(); //同上
		statusScript.st5c = br.ReadInt32(); //同上
		statusScript.st5n = br.ReadInt32(); //同上
		statusScript.st6 = br.ReadInt32(); //同上
		statusScript.st6c = br.ReadInt32(); //同上
		statusScript.st6n = br.ReadInt32(); //同上
		statusScript.st7 = br.ReadInt32(); //同上
		statusScript.st7c = br.ReadInt32(); //同上
		statusScript.st7n = br.ReadInt32(); //同上
		statusScript.st8 = br.ReadInt32(); //同上
		statusScript.st8c = br.ReadInt32(); //同上
		statusScript.st8n = br.ReadInt32(); //同上
		statusScript.st9 = br.ReadInt32(); //同上
		statusScript.st9c = br.ReadInt32(); //同上
		statusScript.st9n = br.ReadInt32(); //同上
		statusScript.st10 = br.ReadInt32(); //同上
		statusScript.st10c = br.ReadInt32(); //同上
		statusScript.st10n = br.ReadInt32(); //同上
		sfs.Dispose(); //ファイルを捨てて閉じる
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
}
