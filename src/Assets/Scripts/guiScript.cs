/*
 * Copies the inspector hp into clickScript's shared static fields, then keeps GUI textures in step
 * with them. Update scales the hp bar every frame, a looping coroutine swaps the body texture once
 * a second, damage picks a cloth texture from hpTrue, and betobeto advances an overlay stage. When
 * colorFlag, greyFlag or magicFlag are set, matching coroutines wait a random time, raycast at a
 * random grid cell and message the collider they hit. Each looping coroutine ends by calling its
 * ...Re method, which starts a fresh copy, so the loops run for the object's lifetime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class guiScript : MonoBehaviour {

  public float hp;
  public float hpMax;
  public float hpTrue;
  public GameObject body;
  public GameObject cloth;
  public GameObject beto;
  public int betoCnt = 0;
  public Texture2D b1;
  public Texture2D b2;
  public Texture2D b3;
  public Texture2D c1;
  public Texture2D c2;
  public Texture2D c3;
  public Texture2D m1;
  public Texture2D m2;
  public Texture2D m3;
  public bool colorFlag;
  public bool greyFlag;
  public bool magicFlag;
  public GameObject hpBar;
  public GameObject se;
  public GameObject se2;

  void Start() {
    clickScript.hp = hp;
    hpMax = hp;
    clickScript.hpMax = hpMax;
    hpTrue = hp;
    clickScript.hpTrue = (int)hpTrue;
    StartCoroutine(loadCoroutine());
    if (colorFlag == true) StartCoroutine(colorEvent());
    if (greyFlag == true) StartCoroutine(greyEvent());
    if (magicFlag == true) StartCoroutine(magicEvent());
  }
  void Update() {
    // Fraction of hp left becomes the bar's x scale, e.g. hp 50 of hpMax 100 gives 0.5.
    float hpcnt = clickScript.hp / clickScript.hpMax;
    Vector3 hpVec = hpBar.transform.localScale;
    hpVec.x = hpcnt;
    hpBar.transform.localScale = hpVec;
  }
  public IEnumerator greyEvent() {
    // Integer Random.Range excludes its maximum, so the wait is 20 to 49 seconds.
    int wait = Random.Range(20, 50);
    yield return new WaitForSeconds(wait);
    // Picks cell x in -6..0 and y in 0..12, then casts along +z from z -5 for up to 100 units
    // against layer 8 only (mask 256).
    int xx = Random.Range(-6, 1);
    int yy = Random.Range(0, 13);
    Vector3 vec = new Vector3(xx, yy, -5);
    RaycastHit hit;
    if (Physics.Raycast(vec, Vector3.forward, out hit, 100, 256)) {
      if (hit.collider != null) {
        Instantiate(se2, transform.position, Quaternion.identity);
        hit.collider.SendMessage("stonEvent");
      }
    }
    // Queues the next round as a new coroutine after this one finishes.
    greyEventRe();
  }
  public void greyEventRe() {
    StartCoroutine(greyEvent());
  }
  public IEnumerator colorEvent() {
    int wait = Random.Range(10, 30);
    yield return new WaitForSeconds(wait);
    int xx = Random.Range(-6, 1);
    int yy = Random.Range(0, 13);
    Vector3 vec = new Vector3(xx, yy, -5);
    RaycastHit hit;
    if (Physics.Raycast(vec, Vector3.forward, out hit, 100, 256)) {
      if (hit.collider != null) {
        Instantiate(se2, transform.position, Quaternion.identity);
        hit.collider.SendMessage("colorEvent");
      }
    }
    colorEventRe();
  }
  public void colorEventRe() {
    StartCoroutine(colorEvent());
  }
  public IEnumerator magicEvent() {
    int wait = Random.Range(10, 30);
    yield return new WaitForSeconds(wait);
    int xx = Random.Range(-6, 1);
    int yy = Random.Range(0, 13);
    Vector3 vec = new Vector3(xx, yy, -5);
    RaycastHit hit;

    if (Physics.Raycast(vec, Vector3.forward, out hit, 100, 256)) {
      if (hit.collider != null) {
        hit.collider.SendMessage("magicEvent");
        Instantiate(se2, transform.position, Quaternion.identity);
      }
    }
    magicEventRe();
  }
  public void magicEventRe() {
    StartCoroutine(magicEvent());
  }
  //  1秒おきにhp画像変更
  IEnumerator loadCoroutine() {
    yield return new WaitForSeconds(1);
    // Reads the displayed hp, not hpTrue, truncated to an int before comparing.
    int curHp = (int)clickScript.hp;
    //hp格好変更
    if (curHp >= hpMax * 0.8f) {
      body.guiTexture.texture = b1;
    } else if (curHp >= hpMax * 0.6f) {
      body.guiTexture.texture = b2;
    } else if (curHp <= hpMax * 0.4f) {
      body.guiTexture.texture = b3;
    }
    loadCoroutineRe();
  }
  public void loadCoroutineRe() {
    StartCoroutine(loadCoroutine());
  }
  public void damage() {
    // The local hp shadows the field and comes from clickScript.hpTrue.
    int hp = clickScript.hpTrue;
    //clothThin
    if (hp >= hpMax * 0.71f) {
      cloth.guiTexture.texture = c1;
    } else if (hp >= hpMax * 0.5f) {
      cloth.guiTexture.texture = c2;
    } else if (hp >= hpMax * 0.3f) {
      cloth.guiTexture.texture = c3;
    } else if (hp <= hpMax * 0.1f) {
      cloth.guiTexture.texture = null;
    }
  }
  //ベトベト増加
  public void betobeto() {
    // Adds 0 or 1, so a call may leave the stage as it is; counts above 3 keep m3.
    int cnt = Random.Range(0, 2);
    betoCnt += cnt;
    switch (betoCnt) {
    case 1:
      beto.guiTexture.texture = m1;
      break;
    case 2:
      beto.guiTexture.texture = m2;
      break;
    case 3:
      beto.guiTexture.texture = m3;
      break;
    default:
      break;
    }
  }
}
