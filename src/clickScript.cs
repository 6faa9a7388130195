/*
 * Runs one timed stage of a click-chain game in Unity. Start resets the shared static state,
 * places the score, chain and result texts in viewport space, and opens the first mission set.
 * Update drains the timer, ends the round once, and turns left clicks into raycasts. A hit on
 * layer 8 starts the click coroutine, which waits, scores the chain count in chainCnt, checks it
 * against the open mission targets, then resets chainCnt and clears busy. When time or hp reaches
 * zero, rezaltEvent adds the bonus tiers to the score and keeps the better score and combo for the
 * stage in statusScript.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class clickScript : MonoBehaviour {

	/// <summary>
	/// Picks which statusScript best-score fields rezaltEvent updates; stages 1 to 10 are saved,
	/// and any other value saves nothing.
	/// </summary>
	public int stage;

	/// <summary>
	/// Each result counter has a B twin that rezaltEvent fills with the bonus points that counter
	/// earns.
	/// </summary>
	public int clickCnt = 0;
	public int clickCntB = 0;
	public int missionCnt = 0;
	public int missionCntB = 0;
	public int maxComb = 0;
	public int maxCombB = 0;
	/// <summary>
	/// Remaining time, in the timer's own units, at the moment the round ends; copied from time.
	/// </summary>
	public int timeCnt = 0;
	public int timeCntB = 0;
	public int totalScr = 0;

	/// <summary>
	/// These four statics are cleared in Start and all set true when the round ends; as statics
	/// they outlive a scene reload, so Start must reset them.
	/// </summary>
	public static bool flag = false;
	public static bool flag2 = false;
	/// <summary>
	/// While true, Update ignores clicks on layer 8; click() clears it once scoring is done.
	/// </summary>
	public static bool busy = false;
	/// <summary>
	/// Set true on a layer-8 click and back to false 0.1 s later inside click().
	/// </summary>
	public static bool ff = false;
	/// <summary>
	/// Guards the end of the round so rezaltEvent starts only once, even if time and hp both reach
	/// zero in the same frame.
	/// </summary>
	public bool endFlag = false;
	/// <summary>
	/// Chain length scored by the next click(); this class only reads it and resets it to 0.
	/// </summary>
	public static int chainCnt = 0;
	public static int point = 0;
	public static bool timeFlag = false;
	/// <summary>
	/// Float form of the timer; time is this value truncated to an int each frame.
	/// </summary>
	public static float timeTest = 0;
	public static int time = 0;
	public int yyy;
	public int ttt;
	public float timeMax;
	/// <summary>
	/// Extra seconds click() waits before scoring; Update sets it to 0 on each accepted click.
	/// </summary>
	public static float chainWait;
	public static int d;
	/// <summary>
	/// Reduced by each click's damage; reaching 0 or less ends the round unless forever is set, and
	/// marks the stage as cleared in rezaltEvent.
	/// </summary>
	public static float hp = 0f;
	public static float hpMax = 0;
	public static int hpTrue = 0;
	public static int yy;
	public static int mode;

	public GameObject rezaltMenu;
	public GameObject clickCntGUI;
	public GameObject missionCntGUI;
	public GameObject maxCombGUI;
	public GameObject timeCntGUI;
	public GameObject totalGUI;
	public GameObject clickCntGUIB;
	public GameObject missionCntGUIB;
	public GameObject maxCombGUIB;
	public GameObject timeCntGUIB;
	public GameObject totalGUIB;
	public GameObject timeBar;
	public GameObject scr;
	public GameObject gui;
	public GameObject cam;
	public GameObject num;
	public GameObject scrB;
	public GameObject chain;
	public GameObject chain2;
	public Vector3 sVec;
	/// <summary>
	/// Longest chain scored so far; click() copies it into maxComb and shows it in the chain text.
	/// </summary>
	public int chainInt;
	public int chainNow;
	public GameObject c;
	public Texture2D c1, c2;
	/// <summary>
	/// When true, running out of hp does not end the round, so only the timer can.
	/// </summary>
	public bool forever;
	public int foreverN;
	public int foreverI;

	/// <summary>
	/// Enables the mission system; miso1 to miso3 are up to three target objects whose c field is a
	/// color number from 1 to mode and whose n field is the chain length to reach.
	/// </summary>
	public bool misoFlag = false;
	public GameObject miso1, miso1g;
	public int miso1c, miso1n;
	public GameObject miso1m;
	public GameObject miso2, miso2g;
	public int miso2c, miso2n;
	public GameObject miso3, miso3g;
	public int miso3c, miso3n;
	public Texture2D miso1Tex, miso2Tex, miso3Tex, miso4Tex, miso5Tex;
	/// <summary>
	/// Selects the mission reward ppp in misoEvent; values 0 to 4 map to a reward, and any other
	/// value keeps the previous one.
	/// </summary>
	public int misoMiso;
	public int ppp;

	/// <summary>
	/// False means the current mission set pays ppp points; true means it adds misoTime to the
	/// timer.
	/// </summary>
	public bool misoMisoFlag = false;

	public GameObject missionGui;
	public GameObject missionTime;

	/// <summary>
	/// Color number of the last clicked tile, 1 to 5 from its tag, compared with the mission
	/// colors.
	/// </summary>
	public int clickTag;
	public GameObject menuBack;
	public GameObject se,se2,seC2,seC3,seMiso,seCnt;

	public int misoTime;

	/// <summary>
	/// Next countdown second that will play a tick sound; see Update.
	/// </summary>
	public int seFlag;

	public GameObject seMiss;


	// Use this for initialization
	public void  Start (){
		// Music plays only when statusScript.bgm is on.
		if (statusScript.bgm == false)
						audio.Stop ();

				flag = false;
				flag2 = false;
				busy = false;
				ff = false;

				point = 0;
				timeFlag = false;

				foreverI = 100000;
				yy = yyy;

				// Each time-reward mission adds 30 timer units, which is 15 real seconds because
				// Update drains the timer at double speed.
				misoTime = 30;
				seFlag = 10;


		//スコア
		sVec = scr.transform.position;
		// Texts are laid out around the score object: raised 0.4, the chain text 0.1 to the right,
		// the last-chain text 2.1 to the right and the score 4 to the left; each point is
		// converted to viewport space because GUIText positions are screen fractions from 0 to 1.
		sVec.y += 0.4f;

		Vector3 isVec = sVec;
		Vector3 sVec2 = sVec;
		isVec.x += 0.1f;
		sVec2.x += 0.1f;
		sVec.x -= 4;
	
		sVec = Camera.main.WorldToViewportPoint (sVec);
		scrB.guiText.transform.position = sVec;
		scrB.guiText.text = "" + point;

		isVec = Camera.main.WorldToViewportPoint (isVec);
		chain.guiText.transform.position = isVec;
		chain.guiText.text = "" + 0;


		sVec2.x += 2;
		sVec2 = Camera.main.WorldToViewportPoint (sVec2);
		chain2.guiText.transform.position = sVec2;
		chain2.guiText.text = "" + 0;


		// Leaves layer-8 clicks blocked; Update accepts them only after busy turns false.
		busy = true;

		// ttt is the starting time; timeMax keeps it as the full length of the time bar.
		time = ttt;
		timeMax = time;
		timeTest = time;

		if (misoFlag == true) {
						// misoEvent adds one to missionCnt, so this decrement keeps the first
						// mission set from counting as cleared; 0 becomes -1, then 0 again.
						missionCnt--;
						Vector3 vec = missionGui.transform.position;
						vec = Camera.main.WorldToViewportPoint (vec);
						missionGui.transform.position = vec;
						misoEvent ();
				}

		//リザルト
		clickCntGUI.guiText.transform.position = Camera.main.WorldToViewportPoint(clickCntGUI.transform.position);
		// The result labels and their bonus labels are moved from world to viewport positions
		// here, so rezaltEvent only has to write their text.
		missionCntGUI.guiText.transform.position = Camera.main.WorldToViewportPoint(missionCntGUI.transform.position);
		maxCombGUI.guiText.transform.position = Camera.main.WorldToViewportPoint (maxCombGUI.transform.position);
		timeCntGUI.guiText.transform.position = Camera.main.WorldToViewportPoint (timeCntGUI.transform.position);
	
		clickCntGUIB.guiText.transform.position = Camera.main.WorldToViewportPoint(clickCntGUIB.transform.position);
		missionCntGUIB.guiText.transform.position = Camera.main.WorldToViewportPoint(missionCntGUIB.transform.position);
		maxCombGUIB.guiText.transform.position = Camera.main.WorldToViewportPoint (maxCombGUIB.transform.position);
		timeCntGUIB.guiText.transform.position = Camera.main.WorldToViewportPoint(timeCntGUIB.transform.position);

		totalGUI.guiText.transform.position = Camera.main.WorldToViewportPoint (totalGUI.transform.position);
	}

	
	
	// Update is called once per frame
	
	public void  Update (){
	
		// The timer drains at twice real time and time is the truncated float, so a ttt of 120
		// lasts 60 seconds; the bar and ticks stop updating once time falls below 0.
		if (time >= 0) {
						timeTest -= Time.deltaTime * 2;
						time = (int)timeTest;

						// time is an int divided by the float timeMax, so the bar scale is a
						// fraction; 60 of 120 gives a height of 0.5.
						float p = time / timeMax;
						Vector3 v = timeBar.transform.localScale;
						v.y = p;
						timeBar.transform.localScale = v;

						// seFlag steps 10, 8, 6, 4, 2, 0, so the tick plays once at each even
						// second from 10 down to 2, even though each second lasts several frames;
						// climbing back to 11 or more, as after a time reward, re-arms it to 10.
						if(time>=11){
							seFlag = 10;
						}
						else if(seFlag==10 && time==10){
							seFlag=8;
							Instantiate(seCnt,transform.position,Quaternion.identity);
						}
						else if(seFlag==8 && time==8){
							seFlag=6;
							Instantiate(seCnt,transform.position,Quaternion.identity);
						}
						else if(seFlag==6 && time==6){
							seFlag=4;
							Instantiate(seCnt,transform.position,Quaternion.identity);
						}
						else if(seFlag==4 && time==4){
							seFlag=2;
							Instantiate(seCnt,transform.position,Quaternion.identity);
						}
						else if(seFlag==2 && time==2){
							seFlag=0;
							Instantiate(seCnt,transform.position,Quaternion.identity);
						}
				}

		// Either end condition sets endFlag and the shared flags in the same frame, so the other
		// check and later frames cannot start a second result.
		if (time <= 0 && endFlag == false) {
						endFlag = true;
						flag = true;
						flag2 = true;
						busy = true;
						ff = true;
						StartCoroutine(rezaltEvent());	
				}

		if (hp <= 0 && forever == false && endFlag == false) {
						endFlag = true;
						flag = true;
						flag2 = true;
						busy = true;
						ff = true;
						StartCoroutine (rezaltEvent ());
				}
		if(Input.GetMouseButtonDown(0)){
		
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(busy == false){
				// Only colliders on layer 8 within 100 units are tested, and only while busy is
				// false, so a second click cannot start while click() is running.
				if(Physics.Raycast(ray , out hit , 100, 1 <<8)){
					chainWait = 0;
					ff = true;
					busy = true;
					hit.collider.SendMessage("selectEvent",0);
					// A tag that matches none of these leaves clickTag at its previous value.
					if(hit.collider.tag=="red") clickTag = 1;
					if(hit.collider.tag=="blue") clickTag = 2;
					if(hit.collider.tag=="yellow") clickTag = 3;
					if(hit.collider.tag=="green") clickTag = 4;
					if(hit.collider.tag=="pirple") clickTag = 5;
					StartCoroutine(click());
				}
			}

			// Layers 10 and 12 are tested on every click, even while busy or after the round ends.
			if(Physics.Raycast(ray , out hit , 100, 1 <<10)){
				if (hit.collider.tag != "death") {
					float depth = cam.camera.depth;
					// The camera toggle only switches between depths -5 and 1; any other depth is
					// left alone. The Z key below does the same toggle.
					if (depth == -5) {
						cam.camera.depth = 1;
						c.renderer.material.mainTexture = c1;
					}
					else if (depth == 1) {
						cam.camera.depth = -5;
						c.renderer.material.mainTexture = c2;
					}
				}
				else timeTest = 0;
			}
	
			else if (Physics.Raycast (ray, out hit, 100, 1 << 12)) {
				Application.LoadLevel ("menu");		
			
			}
		}

		if (Input.GetKeyDown ("z"))
						{
				float depth = cam.camera.depth;
				if (depth == -5){
					cam.camera.depth = 1;
					c.renderer.material.mainTexture = c1;
				}
				else if (depth == 1){
					cam.camera.depth = -5;
					c.renderer.material.mainTexture = c2;
				}
			
			}


	}

	/// <summary>
	/// Scores one click after two waits: 0.1 s, then chainWait seconds. The chain length in
	/// chainCnt decides mission completion, damage, bonus and sound, and is then reset to 0; busy
	/// is cleared last so the next click can start.
	/// </summary>
	public IEnumerator click (){

		clickCnt += 1;
		yield return new WaitForSeconds (0.1f);
		ff = false;
	
		yield return new WaitForSeconds(chainWait);
	
		int bonus = 0;
		// Damage is 100 per chained tile plus a tier bonus; a chain of 12 gives 1200 + 3000 =
		// 4200, and a chain of 0 gives 0.
		int damage = chainCnt * 100;

		if (misoFlag == true) {
						// miso1m is shown only by the single-target mission, whose target accepts
						// any chain at least miso1n long; the other mission sets need the exact
						// length, and at most one target is cleared per click, checked in order 1,
						// 2, 3.
						if (miso1m.renderer.enabled == true) {
								if (clickTag == miso1c && chainCnt >= miso1n)
										miso1CEvent ();
						} else {
								if (clickTag == miso1c && chainCnt == miso1n)
										miso1CEvent ();
								else if (clickTag == miso2c && chainCnt == miso2n)
										miso2CEvent ();
								else if (clickTag == miso3c && chainCnt == miso3n)
										miso3CEvent ();
						}
				}

		// Tiers are checked from the top down; chains of 2 to 9 get the same 1000 and a single
		// tile gets none, while the sound grows with the tier (se below 10, seC2 from 10, seC3
		// from 25).
		if (chainCnt >= 50){
			bonus = 50000;	
			Instantiate(seC3,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 40){
			bonus = 30000;
			Instantiate(seC3,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 30){
			bonus = 20000;
			Instantiate(seC3,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 25){
			bonus = 10000;
			Instantiate(seC2,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 20){
			bonus = 5000;
			Instantiate(seC2,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 10){
			bonus = 3000;
			Instantiate(seC2,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 5){
			bonus = 1000;
			Instantiate(se,transform.position,Quaternion.identity);
		}
			else if (chainCnt >= 2){
			bonus = 1000;			
			Instantiate(se,transform.position,Quaternion.identity);

		}
			else Instantiate(se,transform.position,Quaternion.identity);

		damage += bonus;
		// hp and hpTrue both fall by the full damage, and the same amount is added to point.
		hp -=damage;
		hpTrue -= damage;

		point += damage;

		gui.SendMessage ("damage");

		// A chain of 0 scores nothing and shows no floating number.
		if (damage != 0) {
			
			GameObject g = (GameObject)Instantiate(num,new Vector3(-2 , 0 , 0),Quaternion.identity);
			g.SendMessage ("numberEvent",damage);
		}

		scrB.guiText.text = ""+point;

		// chainInt only grows, so maxComb ends as the longest chain of the round.
		if (chainInt <= chainCnt) {
				chainInt=chainCnt;
				maxComb = chainInt;
		}
		// The last-chain text keeps its old value when this click chained nothing.
		if (chainCnt >= 1) {
						chain2.guiText.text = "" + chainCnt;
				} 

		chainCnt = 0;
		chain.guiText.text = "" +chainInt;
	
		busy = false;
	}

	/// <summary>
	/// Opens a new mission set: counts it, fixes the point reward from misoMiso (for example, 2
	/// gives 150000), and picks one of three set types with equal chance, since Random.Range(1, 4)
	/// on ints returns 1, 2 or 3.
	/// </summary>
	public void misoEvent(){
		gui.SendMessage ("damage");
		missionCnt++;

		switch (misoMiso) {
				case 0 :
						ppp = 100000;
						break;
				case 1 :
						ppp = 120000;
						break;	
				case 2 :
						ppp = 150000;
						break;
				case 3 :
						ppp = 200000;
						break;
				case 4 :
						ppp = 300000;
						break;
				default :
						break;	

				}

		int i = UnityEngine.Random.Range (1, 4);
		switch (i) {
				case 1:
						miso1Event ();
						break;
				case 2:
						miso2Event ();
						break;		
				case 3:
						miso3Event ();
						break;	
						
				default:
						break;		
				}

	}

	/// <summary>
	/// Single-target set that pays ppp points: one color from 1 to mode, shown with the miso1m
	/// marker so click() accepts chains of at least miso1n.
	/// </summary>
	public void miso1Event(){
	
			misoMisoFlag = false;
	
				if (misoMisoFlag == false) {
						missionTime.renderer.enabled = false;
						missionGui.guiText.text = "" + ppp;
				} else {
						missionGui.guiText.text = "";
						missionTime.renderer.enabled = true;
				}

		miso1.renderer.enabled = true;
		// Random.Range with int bounds excludes the upper bound, so mode + 1 lets mode itself be
		// drawn; the texture follows the color number.
		miso1c = UnityEngine.Random.Range (1, mode + 1);
		switch (miso1c) {
				case 1:
						miso1.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso1.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso1.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso1.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso1.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
		}

		miso1m.renderer.enabled = true;

				// Mode 4 needs 25 to 32 tiles and mode 5 needs 10 to 19; any other mode keeps the
				// previous miso1n.
				if (mode == 4)
						miso1n = UnityEngine.Random.Range (25, 33);
				else if (mode == 5)
						miso1n = UnityEngine.Random.Range (10, 20);

		
		// The required count is drawn at the target's screen position.
		Vector3 sV = Camera.main.WorldToViewportPoint (miso1.transform.position);
		miso1g.transform.position = sV;
		miso1g.guiText.text = "" + miso1n;
	}
	
	/// <summary>
	/// Clears the first target and hides miso1m, so later sets use exact matching. When all three
	/// targets are hidden and misoMiso is at most 30, the set pays out points or misoTime per
	/// misoMisoFlag, and misoEvent opens the next set right away.
	/// </summary>
	public void miso1CEvent(){
		miso1.renderer.enabled = false;
		miso1c = 0;
		miso1n = 0;
		miso1g.guiText.text="";
		miso1m.renderer.enabled = false;


		if (miso1.renderer.enabled == false && miso2.renderer.enabled == false && miso3.renderer.enabled == false && misoMiso <= 30) {
						if (misoMisoFlag == false)
								point += ppp;
						else
								timeTest += misoTime;

			
			Instantiate(seMiso,transform.position,Quaternion.identity);
			gui.SendMessage("betobeto");
						misoEvent ();
						
				}
	}

	/// <summary>
	/// Two-target set that adds time: each target has a color from 1 to mode and needs an exact
	/// chain of 5 to 8.
	/// </summary>
	public void miso2Event(){
		
		// Set before the display check, so the time icon is shown and the point text is blank.
		misoMisoFlag = true;
		
				if (misoMisoFlag == false) {
						missionTime.renderer.enabled = false;
						missionGui.guiText.text = "" + ppp;
				} else {
						missionGui.guiText.text = "";
						missionTime.renderer.enabled = true;
				}
		
		miso1.renderer.enabled = true;
		miso1c = UnityEngine.Random.Range (1, mode + 1);
		switch (miso1c) {
				case 1:
						miso1.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso1.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso1.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso1.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso1.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
		}
		miso1n = UnityEngine.Random.Range (5, 9);
		Vector3 sV = Camera.main.WorldToViewportPoint (miso1.transform.position);
		miso1g.transform.position = sV;
		miso1g.guiText.text = "" + miso1n;
		
		miso2.renderer.enabled = true;
		miso2c = UnityEngine.Random.Range (1, mode + 1);
		switch (miso2c) {
				case 1:
						miso2.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso2.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso2.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso2.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso2.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
		}
		miso2n = UnityEngine.Random.Range (5, 9);
		Vector3 sV2 = Camera.main.WorldToViewportPoint (miso2.transform.position);
		miso2g.transform.position = sV2;
		miso2g.guiText.text = "" + miso2n;
	}

	/// <summary>
	/// Clears the second target and, once all three are hidden, pays out the set and opens the next
	/// one, as miso1CEvent does.
	/// </summary>
	public void miso2CEvent(){
		miso2.renderer.enabled = false;
		miso2c = 0;
		miso2n = 0;
		miso2g.guiText.text="";
		

		if (miso1.renderer.enabled == false && miso2.renderer.enabled == false && miso3.renderer.enabled == false && misoMiso <= 30) {
				if (misoMisoFlag == false)
					point += ppp;
				else
					timeTest += misoTime;
			
				
				Instantiate(seMiso,transform.position,Quaternion.identity);
				gui.SendMessage("betobeto");
				misoEvent ();
			}
					
				
	}

	/// <summary>
	/// Three-target set that adds time, each target needing an exact chain of 4 to 7; colors may
	/// repeat, and targets with the same color and length clear one per click, first target first.
	/// </summary>
	public void miso3Event(){
	
				misoMisoFlag = true;

				miso1.renderer.enabled = true;
				miso1c = UnityEngine.Random.Range (1, mode + 1);
				if (misoMisoFlag == false) {
						missionTime.renderer.enabled = false;
						missionGui.guiText.text = "" + ppp;
				} else {
						missionGui.guiText.text = "";
						missionTime.renderer.enabled = true;
				}

				switch (miso1c) {
				case 1:
						miso1.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso1.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso1.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso1.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso1.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
				}
				miso1n = UnityEngine.Random.Range (4, 8);
				Vector3 sV = Camera.main.WorldToViewportPoint (miso1.transform.position);
				miso1g.transform.position = sV;
				miso1g.guiText.text = "" + miso1n;

				miso2.renderer.enabled = true;
				miso2c = UnityEngine.Random.Range (1, mode + 1);
				switch (miso2c) {
				case 1:
						miso2.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso2.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso2.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso2.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso2.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
				}
				miso2n = UnityEngine.Random.Range (4, 8);
				Vector3 sV2 = Camera.main.WorldToViewportPoint (miso2.transform.position);
				miso2g.transform.position = sV2;
				miso2g.guiText.text = "" + miso2n;

				miso3.renderer.enabled = true;
				miso3c = UnityEngine.Random.Range (1, mode + 1);
				switch (miso3c) {
				case 1:
						miso3.renderer.material.mainTexture = miso1Tex;
						break;
				case 2:
						miso3.renderer.material.mainTexture = miso2Tex;
						break;
				case 3:
						miso3.renderer.material.mainTexture = miso3Tex;
						break;
				case 4:
						miso3.renderer.material.mainTexture = miso4Tex;
						break;
				case 5:
						miso3.renderer.material.mainTexture = miso5Tex;
						break;
				default:
						break;		
				}
				miso3n = UnityEngine.Random.Range (4, 8);
				Vector3 sV3 = Camera.main.WorldToViewportPoint (miso3.transform.position);
				miso3g.transform.position = sV3;
				miso3g.guiText.text = "" + miso3n;


		}

		/// <summary>
		/// Clears the third target and pays out the set once all three are hidden.
		/// </summary>
		public void miso3CEvent(){
				miso3.renderer.enabled = false;
				miso3c = 0;
				miso3n = 0;
				miso3g.guiText.text="";

				if (miso1.renderer.enabled == false && miso2.renderer.enabled == false && miso3.renderer.enabled == false && misoMiso <= 30) {
						if (misoMisoFlag == false)
								point += ppp;
						else
								timeTest += misoTime;
			
				
						Instantiate(seMiso,transform.position,Quaternion.identity);
						gui.SendMessage("betobeto");
						misoEvent ();
				}
		
		}


		/// <summary>
		/// Shows the result screen, adds the bonus tiers, keeps the stage's best score and combo in
		/// statusScript, asks this GameObject to save, and after 3 seconds shows menuBack. The
		/// shared flags are set at the start and again at the end so input stays blocked.
		/// </summary>
		public IEnumerator rezaltEvent(){
		
				flag = true;
				flag2 = true;
				busy = true;
				ff = true;

		// hp at 0 or less means the stage was cleared; this picks the sound and later marks the
		// stage's n field.
		if(hp <= 0){
				Instantiate(se2,transform.position,Quaternion.identity);
				}
		else{
				Instantiate(seMiss,transform.position,Quaternion.identity);
				}

				rezaltMenu.renderer.enabled = true;

			clickCntGUI.guiText.text = "" + clickCnt;
			missionCntGUI.guiText.text = "" + missionCnt;
			maxCombGUI.guiText.text = "" + maxComb;
			timeCntGUI.guiText.text = "" + time;
			timeCnt = time;


			// Fewer clicks earn more: under 200 gives 100000, 200 to 299 gives 10000, 300 to 499
			// gives 1000, 500 to 999 gives 100, and 1000 or more gives 0.
			if(clickCnt >= 1000)
				clickCntB = 0;
			else if(clickCnt >= 500)
				clickCntB = 100;
			else if(clickCnt >= 300)
				clickCntB = 1000;
			else if(clickCnt >= 200)
				clickCntB = 10000;
			else if(clickCnt <= 199)
				clickCntB = 100000;

			// Missions pay per mission at a rate set by the count's tier; 12 missions give 12 *
			// 60000 = 720000.
			if(missionCnt >= 30)
				missionCntB = missionCnt * 120000;
			else if(missionCnt >= 20)
				missionCntB = missionCnt * 80000;
			else if(missionCnt >= 10)
				missionCntB = missionCnt * 60000;
			else if(missionCnt >= 5)
				missionCntB = missionCnt * 40000;
			else if(missionCnt <= 4)
				missionCntB = missionCnt * 20000;

			// Longest chain times a tier rate; 22 gives 22 * 8000 = 176000.
			if(maxComb >= 50)
				maxCombB = maxComb * 15000;
			else if(maxComb >= 40)
				maxCombB = maxComb * 12000;
			else if(maxComb >= 30)
				maxCombB = maxComb * 10000;
			else if(maxComb >= 20)
				maxCombB = maxComb * 8000;
			else if(maxComb >= 15)
				maxCombB = maxComb * 5000;
			else if(maxComb >= 10)
				maxCombB = maxComb * 3000;
			else if(maxComb <= 9)
				maxCombB = maxComb * 1000;

			// Remaining time units times a tier rate; 40 gives 40000. Values from 1 to 14 match no
			// branch, so timeCntB keeps its earlier value, 0 for a fresh object.
			if(timeCnt >= 180)
				timeCntB = timeCnt * 3000;
			else if(timeCnt >= 120)
				timeCntB = timeCnt * 2500;
			else if(timeCnt >= 90)
				timeCntB = timeCnt * 2000;
			else if(timeCnt >= 60)
				timeCntB = timeCnt * 1500;
			else if(timeCnt >= 30)
				timeCntB = timeCnt * 1000;
			else if(timeCnt >= 15)
				timeCntB = timeCnt * 500;
			else if(timeCnt <= 0)
				timeCntB = timeCnt * 0;

			clickCntGUIB.guiText.text = "" + clickCntB;
			missionCntGUIB.guiText.text = "" + missionCntB;
			maxCombGUIB.guiText.text = "" + maxCombB;
			timeCntGUIB.guiText.text = "" + timeCntB;
				
			// The total adds the click score in point to the four bonuses; the bonuses are not
			// added to point itself.
			totalScr = point + clickCntB + missionCntB + maxCombB + timeCntB;
			totalGUI.guiText.text = "" + totalScr;
			


				// This local scr hides the scr field inside the method. Each case keeps the higher
				// of the stored and new total and, separately, the higher combo, so a lower result
				// never overwrites a best.
				int scr = 0;
				int mc = 0;
				switch(stage){
				case 1 :
						if (statusScript.st1 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st1;
						if (statusScript.st1c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st1c;
							statusScript.st1 = scr;
							statusScript.st1c = mc;
								if (hp <= 0)
										statusScript.st1n = 1;
						break;
				case 2 :
						if (statusScript.st2 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st2;
						if (statusScript.st2c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st2c;

						
							statusScript.st2 = scr;
							statusScript.st2c = mc;
							if (hp <= 0)
									statusScript.st2n = 1;
						break;
				case 3 :
					if (statusScript.st3 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st3;
						if (statusScript.st3c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st3c;
				
							statusScript.st3 = scr;
							statusScript.st3c = mc;
								if (hp <= 0)
										statusScript.st3n = 1;
						break;
				case 4 :
						if (statusScript.st4 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st4;
						if (statusScript.st4c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st4c;
							statusScript.st4 = scr;
							statusScript.st4c = mc;
								if (hp <= 0)
										statusScript.st4n = 1;
						break;
				case 5 :
						if (statusScript.st5 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st5;
						if (statusScript.st5c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st5c;

							statusScript.st5 = scr;
							statusScript.st5c = mc;
								if (hp <= 0)
										statusScript.st5n = 1;
						break;
				case 6 :
						if (statusScript.st6 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st6;

						if (statusScript.st6c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st6c;
						statusScript.st6 = scr;
							statusScript.st6c = mc;
							if (hp <= 0)
									statusScript.st6n = 1;
						break;
				case 7 :
						if (statusScript.st7 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st7;
						if (statusScript.st7c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st7c;
							statusScript.st7 = scr;
							statusScript.st7c = mc;
								if (hp <= 0)
										statusScript.st7n = 1;
						break;
				case 8 :
						if (statusScript.st8 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st8;
						if (statusScript.st8c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st8c;
							statusScript.st8 = scr;
							statusScript.st8c = mc;
						if (hp <= 0)
							statusScript.st8n = 1;
						break;
				case 9 :
						if (statusScript.st9 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st9;
						if (statusScript.st9c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st9c;
							statusScript.st9 = scr;
							statusScript.st9c = mc;
								if (hp <= 0)
										statusScript.st9n = 1;
						break;
				case 10 :
						if (statusScript.st10 <= totalScr)
								scr = totalScr;
						else
								scr = statusScript.st10;
						if (statusScript.st10c <= maxComb)
								mc = maxComb;
						else
								mc = statusScript.st10c;

							statusScript.st10 = scr;
							statusScript.st10c = mc;

								if (hp <= 0)
										statusScript.st10n = 1;
						break;
				default:
						break;
				}	


				// SendMessage reaches every component on this GameObject that has a saveEvent
				// method.
				SendMessage("saveEvent");

				// Input stays blocked during this wait, then menuBack is shown.
				yield return new WaitForSeconds(3f);

				menuBack.active = true;

				flag = true;
				flag2 = true;
				busy = true;
				ff = true;
		}

}
