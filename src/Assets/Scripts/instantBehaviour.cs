/*
 * Lays out a grid of randomly coloured blocks one row every 0.1 seconds and coordinates the rest
 * of the game through clickScript's static flags. Start publishes mmm as the shared colour count
 * and sets flag while rows are built; rowCoroutine clears busy and flag after the last row.
 * Pressing G on an idle board runs des, which turns clickScript.d into an hp gain, shows the
 * number, advances gui's betobeto stage and rebuilds the grid.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class instantBehaviour : MonoBehaviour {
  public GameObject red;
  public GameObject blue;
  public GameObject yellow;
  public GameObject green;
  public GameObject pirple;
  public GameObject block;
  public int mmm = 0;
  [System.NonSerialized]
  public static int mode;       //ゲームオブジェクト間で共有
  public int xx;
  public int yy;
  public int xmin, xmax;
  public int ymin, ymax;
  public Vector3 vec;
  public int re;
  public GameObject gui;
  public GameObject num;

  void Start() {
    mode = mmm;
    clickScript.flag = true;
    xx = xmin;
    yy = ymin;
    buildRow();
  }

  //decrease
  void Update() {
    if (Input.GetKeyDown("g")) {
      if (!clickScript.flag) {
        // flag2 stays set until des finishes, so repeated presses cannot stack coroutines.
        if (!clickScript.flag2) {
          clickScript.flag2 = true;
          StartCoroutine(des());
        }
      }
    }
  }
  public IEnumerator des() {
    yield return new WaitForSeconds(0.5f);

    //減少値取得
    int lost = 0;
    // d of 10 or more gives 0, 9 gives 10, 7 to 8 give 30, 5 to 6 give 50, 3 to 4 give 80, 0 gives
    // 120; 1 or 2 give 0.
    if (clickScript.d >= 10) {
      lost = 0;
    } else if (clickScript.d >= 9) {
      lost = 10;
    } else if (clickScript.d >= 7) {
      lost = 30;
    } else if (clickScript.d >= 5) {
      lost = 50;
    } else if (clickScript.d >= 3) {
      lost = 80;
    } else if (clickScript.d == 0) {
      lost = 120;
    }
    GameObject obj = (GameObject)Instantiate(num, new Vector3(5, -5, 0), Quaternion.identity);
    obj.SendMessage("numberEvent", lost);     //減少数値用表示
    clickScript.busy = true;
    if (lost > 0) {
      clickScript.hpTrue += lost;
    }
    clickScript.flag = true;
    clickScript.flag2 = false;
    clickScript.d = 0;

    xx = xmin;
    yy = ymin;
    re++;
    gui.SendMessage("betobeto", re);
    yield return new WaitForSeconds(0.5f);
    buildRow();
  }

  //各列の行処理
  public void buildRow() {
    int kind;

    // Places xmax blocks starting at xmin; kind is 0..mode-1, so mode 5 uses all colours.
    for (int i = 0; i < xmax; i++) {
      kind = Random.Range(0, mode);
      blockEvent(kind);
      xx++;
    }
    StartCoroutine(rowCoroutine());	//コルーチン開始
  }

  public IEnumerator rowCoroutine() {
    yield return new WaitForSeconds(0.1f);
    yy++;
    xx = xmin;
    // Rows run from ymin through ymax inclusive, each built 0.1 seconds after the previous one.
    if (yy <= ymax) {
      buildRow();
    } else {
      clickScript.busy = false;
      clickScript.flag = false;
    }
  }

  public void blockEvent(int kind) {
    // A kind outside 0 to 4 reuses whichever prefab block last held.
    switch (kind) {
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
    vec = new Vector3(xx, yy, 0);
    Instantiate(block, vec, Quaternion.identity);     //ブロック生成
  }
}
