/*
 * Drives a level select screen: Start sets the resolution, matches the BGM and SE switch textures
 * to statusScript, and reveals unlocked level tiles. Each click raycasts layer 9 for level tiles
 * and the play button, or layer 13 for the sound switches. Picking a tile stores lv, swaps its
 * texture, updates the top banner through gui and plays a sound. Update also shows the play button
 * once something is selected and prints the high score and max combo for lv every frame, and
 * playEvent loads the scene named after lv.
 */
using UnityEngine;

public class mainScript : MonoBehaviour {
	/// <summary>
	/// Static, so it keeps its value across scene loads; while it is 0, the score switch matches no
	/// case and shows 0, and playEvent loads nothing.
	/// </summary>
	public static int lv; //ステージセレクトで選択したレベルを記録
	public GameObject topGui; //上部表示gui
	public Texture2D top1n; //tier1テクスチャ（未出現）
	public Texture2D top1; //テクスチャ1
	public Texture2D top2n; //tier2テクスチャ（未出現）
	public Texture2D top2; //テクスチャ2
	public Texture2D top3n; //tier3テクスチャ（未出現）
	public Texture2D top3; //テクスチャ3
	public Texture2D top4n; //tier4テクスチャ（未出現）
	public Texture2D top4; //テクスチャ4
	public Texture2D top5n; //tier5テクスチャ（未出現）
	public Texture2D top5; //テクスチャ5
	public Texture2D top6n; //tier6テクスチャ（未出現）
	public Texture2D top6; //テクスチャ6
	public Texture2D top7n; //tier7テクスチャ（未出現）
	public Texture2D top7; //テクスチャ7
	public Texture2D top8n; //tier8テクスチャ（未出現）
	public Texture2D top8; //テクスチャ8
	public Texture2D top9n; //tier9テクスチャ（未出現）
	public Texture2D top9; //テクスチャ9
	public Texture2D top10n; //tier10テクスチャ（未出現）
	public Texture2D top10; //テクスチャ10
	public GameObject bgm; //BGMのスイッチ
	public GameObject se; //SEスイッチ
	public Texture2D bgm1; //効果音テクスチャ
	public Texture2D bgm2; //効果音テクスチャ
	public Texture2D se1; //効果音テクスチャ
	public Texture2D se2; //効果音テクスチャ
	public GameObject lv1; //レベルテクスチャ
	public GameObject lv2; //レベルテクスチャ
	public GameObject lv3; //レベルテクスチャ
	public GameObject lv4; //レベルテクスチャ
	public GameObject lv5; //レベルテクスチャ
	public GameObject lv6; //レベルテクスチャ
	public GameObject lv7; //レベルテクスチャ
	public GameObject lv8; //レベルテクスチャ
	public GameObject lv9; //レベルテクスチャ
	public GameObject lv10; //レベルテクスチャ
	/// <summary>
	/// Holds the original texture of the selected object, so it can be put back when another object
	/// is picked.
	/// </summary>
	public Texture2D tex; //レベルテクスチャ画像差し替え用
	public Texture2D tex2; //レベルテクスチャ画像差し替え用
	public Texture2D lv1t; //レベル1選択時用
	public Texture2D lv1tt;
	public Texture2D lv2t; //レベル2選択時用
	public Texture2D lv2tt;
	public Texture2D lv3t; //レベル3選択時用
	public Texture2D lv3tt;
	public Texture2D lv4t; //レベル4選択時用
	public Texture2D lv4tt;
	public Texture2D lv5t; //レベル5選択時用
	public Texture2D lv5tt;
	public Texture2D lv6t; //レベル6選択時用
	public Texture2D lv6tt;
	public Texture2D lv7t; //レベル7選択時用
	public Texture2D lv7tt;
	public Texture2D lv8t; //レベル8選択時用
	public Texture2D lv8tt;
	public Texture2D lv9t; //レベル9選択時用
	public Texture2D lv9tt;
	public Texture2D lv10t; //レベル10選択時用
	public Texture2D lv10tt;
	public GameObject playGui; //プレイボタン
	public GameObject select; //選択状態のレベル
	public GameObject highScoreGui; //ハイスコアを表示
	public GameObject maxCombGui; //最大コンボを表示
	public GameObject seSe; //選択時の効果音

	// Use this for initialization
	virtual public void audioEvent(){
	}
	virtual public void Start () {
		// The false argument asks for windowed mode.
		Screen.SetResolution(1024, 768, false); //画面解像度を1024*768で固定
		// Textures are set from the stored switches on entry, so coming back to this screen shows
		// the current sound settings.
		if(statusScript.bgm == false){ //BGMが停止してたらオフテクスチャ
			bgm.renderer.material.mainTexture = bgm2;
		}else{ //動いてたらオンテクスチャ
			bgm.renderer.material.mainTexture = bgm1;
		}
		// se is an int switch toggled between 0 (off) and 1 (on), unlike the bool bgm.
		if(statusScript.se == 0){ //同上
			se.renderer.material.mainTexture = se2;
		}else{
			se.renderer.material.mainTexture = se1;
		}
		// Runs once at start, so a tier cleared elsewhere only shows up the next time this scene
		// starts.
		unlockEvent(); //アンロック済みか十確認ーん
	}
	
	/// <summary>
	/// Shows the tier's banner: the n variant while that tier's stXn counter is 0, the normal one
	/// otherwise; levels outside 1 to 10 leave the banner unchanged.
	/// </summary>
	public virtual void gui(int level){ //上部テクスチャ変更
		switch(level){
			case 1: //tier1が選択されたらそこのテクスチャをアンロックしているかつｔｒｙで返す
			if(statusScript.st1n == 0){
				topGui.guiTexture.texture = top1n;
			}else{
				topGui.guiTexture.texture = top1;
			}
			break;
			case 2: //tier2
			if(statusScript.st2n == 0){
				topGui.guiTexture.texture = top2n;
			}else{
				topGui.guiTexture.texture = top2;
			}
			break;
			case 3: //tier3
			if(statusScript.st3n == 0){
				topGui.guiTexture.texture = top3n;
			}else{
				topGui.guiTexture.texture = top3;
			}
			break;
			case 4: //tier4
			if(statusScript.st4n == 0){
				topGui.guiTexture.texture = top4n;
			}else{
				topGui.guiTexture.texture = top4;
			}
			break;
			case 5: //tier5
			if(statusScript.st5n == 0){
				topGui.guiTexture.texture = top5n;
			}else{
				topGui.guiTexture.texture = top5;
			}
			break;
			case 6: //tier6
			if(statusScript.st6n == 0){
				topGui.guiTexture.texture = top6n;
			}else{
				topGui.guiTexture.texture = top6;
			}
			break;
			case 7: //tier7
			if(statusScript.st7n == 0){
				topGui.guiTexture.texture = top7n;
			}else{
				topGui.guiTexture.texture = top7;
			}
			break;
			case 8: //tier8
			if(statusScript.st8n == 0){
				topGui.guiTexture.texture = top8n;
			}else{
				topGui.guiTexture.texture = top8;
			}
			break;
			case 9: //tier9
			if(statusScript.st9n == 0){
				topGui.guiTexture.texture = top9n;
			}else{
				topGui.guiTexture.texture = top9;
			}
			break;
			case 10: //tier10
			if(statusScript.st10n == 0){
				topGui.guiTexture.texture = top10n;
			}else{
				topGui.guiTexture.texture = top10;
			}
			break;
		}
	}
	
	// Update is called once per frame
	virtual public void Update () {
		if(Input.GetMouseButtonDown(0)){ //クリックされたら
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //カメラと画面の端を結ぶ線を生成
			RaycastHit hit;
			// Layer 9 is tested first with a range of 100, and layer 13 only when that misses, so
			// each click is handled by one branch at most.
			if(Physics.Raycast(ray, out hit, 100, 1 << 9)){ //タップしたものがｙが-2の画像なら分岐に入る
				// Restores the previous selection's saved texture before tex is overwritten with
				// the new hit's texture; doing these steps the other way round would lose the
				// original.
				if(select != null){ //とりあえず前に選択されてたの取っといて
					select.renderer.material.mainTexture = tex;
				}
				// Read before the swap below, so tex keeps the unselected look; for example,
				// clicking lv3 saves its normal texture and then applies lv3tt.
				tex = (Texture2D)hit.collider.renderer.material.mainTexture; //レベルテクスチャを記録
				var hitObj = hit.collider.gameObject; //ｙ-2の画像で各レベルにきりわける
				if(hitObj == lv1){
					lv = 1; //lvにレベルを記録
					hit.collider.renderer.material.mainTexture = lv1tt; //選択用テクスチャ
					gui(1); //上段の画像変更
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv2){
					lv = 2;
					hit.collider.renderer.material.mainTexture = lv2tt;
					gui(2);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv3){
					lv = 3;
					hit.collider.renderer.material.mainTexture = lv3tt;
					gui(3);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv4){
					lv = 4;
					hit.collider.renderer.material.mainTexture = lv4tt;
					gui(4);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv5){
					lv = 5;
					hit.collider.renderer.material.mainTexture = lv5tt;
					gui(5);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv6){
					lv = 6;
					hit.collider.renderer.material.mainTexture = lv6tt;
					gui(6);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv7){
					lv = 7;
					hit.collider.renderer.material.mainTexture = lv7tt;
					gui(7);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv8){
					lv = 8;
					hit.collider.renderer.material.mainTexture = lv8tt;
					gui(8);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv9){
					lv = 9;
					hit.collider.renderer.material.mainTexture = lv9tt;
					gui(9);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == lv10){
					lv = 10;
					hit.collider.renderer.material.mainTexture = lv10tt;
					gui(10);
					Instantiate(seSe, transform.position, Quaternion.identity); //効果音鳴らす
				}else if(hitObj == playGui){
					playEvent(); //ゲームスタート
				}
				// Every layer 9 hit is recorded, including objects that match none of the branches
				// above.
				select = hit.collider.gameObject; //選択されたレベルを記録
			}else if(Physics.Raycast(ray, out hit, 100, 1 << 13)){ //サウンドを動作させるレーン
				if(hit.collider.gameObject == bgm){ //BGMスイッチが押されたら
					// Flips the stored flag and its texture together, so the switch shows the
					// state it has just been set to.
					var rv = statusScript.bgm;
					if(rv == false){ //音オフで押されるとオンに
						statusScript.bgm = true;
						bgm.renderer.material.mainTexture = bgm1;
					}else if(rv == true){ //同上
						statusScript.bgm = false;
						bgm.renderer.material.mainTexture = bgm2;
					}
				}else if(hit.collider.gameObject == se){ //SEも同上
					var rv = statusScript.se;
					if(rv == 0){
						statusScript.se = 1;
						se.renderer.material.mainTexture = se1;
					}else if(rv == 1){
						statusScript.se = 0;
						se.renderer.material.mainTexture = se2;
					}
				}
			}
		}
		// The button appears on the first frame after any selection; nothing in this class hides
		// it again.
		if(select != null && playGui.active == false){ //レベルが選択された状態でプレイボタンが消えてたら
			playGui.SetActive(true); //プレイボタンを出す
		}
		int hi = 0; //ハイスコア格納用
		int mc = 0; //最大コンボ格納用
		// Runs every frame, so the readout follows lv as soon as a tile is picked; for example, lv
		// 4 shows st4 and st4c.
		switch(lv){ //選んだレベルが選ばれたハイスコアをhi、そのときの最大コンボをmcに格納
			case 1:
			hi = statusScript.st1;
			mc = statusScript.st1c;
			break;
			case 2:
			hi = statusScript.st2;
			mc = statusScript.st2c;
			break;
			case 3:
			hi = statusScript.st3;
			mc = statusScript.st3c;
			break;
			case 4:
			hi = statusScript.st4;
			mc = statusScript.st4c;
			break;
			case 5:
			hi = statusScript.st5;
			mc = statusScript.st5c;
			break;
			case 6:
			hi = statusScript.st6;
			mc = statusScript.st6c;
			break;
			case 7:
			hi = statusScript.st7;
			mc = statusScript.st7c;
			break;
			case 8:
			hi = statusScript.st8;
			mc = statusScript.st8c;
			break;
			case 9:
			hi = statusScript.st9;
			mc = statusScript.st9c;
			break;
			case 10:
			hi = statusScript.st10;
			mc = statusScript.st10c;
			break;
		}
	// Written every frame, even while lv is 0, when both values are 0.
	highScoreGui.guiText.text = string.Empty+hi; //表示
	maxCombGui.guiText.text = string.Empty+mc; //同上
	}
	
	/// <summary>
	/// Tiers 2 to 5 each appear when the previous tier's n counter is nonzero, and tier 5's counter
	/// opens tiers 6 to 10 together; lv1 is not touched, and no tile is ever hidden here.
	/// </summary>
	public virtual void unlockEvent(){ //未開放テクスチャと消す処理
		if(statusScript.st1n != 0){
			lv2.active = true; //tier1クリアならtier2のテクスチャを出す
		}
		if(statusScript.st2n != 0){
			lv3.active = true; //tier2クリアならtier3のテクスチャを出す
		}
		if(statusScript.st3n != 0){
			lv4.active = true; //tier3クリアならtier4のテクスチャを出す
		}
		if(statusScript.st4n != 0){
			lv5.active = true; //tier4クリアならtier5のテクスチャを出す
		}
		if(statusScript.st5n != 0){ //tier5クリアならtier6~10のテクスチャを出す
			lv6.active = true;
			lv7.active = true;
			lv8.active = true;
			lv9.active = true;
			lv10.active = true;
		}
	}
	
	/// <summary>
	/// Scene names are lv followed by the number; with lv outside 1 to 10, no scene loads and the
	/// click has no effect.
	/// </summary>
	public virtual void playEvent(){ //ステージ選択画面に移動
		switch(lv){
			case 1:
			Application.LoadLevel("lv1"); //tier1の画面に飛ぶ
			break;
			case 2:
			Application.LoadLevel("lv2"); //tier2の画面に飛ぶ
			break;
			case 3:
			Application.LoadLevel("lv3"); //同上
			break;
			case 4:
			Application.LoadLevel("lv4"); //同上
			break;
			case 5:
			Application.LoadLevel("lv5"); //同上
			break;
			case 6:
			Application.LoadLevel("lv6"); //同上
			break;
			case 7:
			Application.LoadLevel("lv7"); //同上
			break;
			case 8:
			Application.LoadLevel("lv8"); //同上
			break;
			case 9:
			Application.LoadLevel("lv9"); //同上
			break;
			case 10:
			Application.LoadLevel("lv10"); //同上
			break;
		}
	}
}
