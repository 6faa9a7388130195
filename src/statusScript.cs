/*
 * Keeps sound settings and per-level records in static fields, so they last for the whole run
 * without an instance; loadScript's Awake fills the level fields from save.dat.
 */
using UnityEngine;

public class statusScript : MonoBehaviour {
	public static bool bgm = true; //BGMの有無を記録（起動時から再生）
	public static int se = 1; //SEの音量を記録（起動時から小さじ１）
	
	//以下レベルごとのスコアとコンボ、クリア状態を記録
	public static int st1;
	/// <summary>
	/// loadScript reads these as 30 Int32 values in declaration order, st1, st1c, st1n through
	/// st10n, so the save file layout must match this order.
	/// </summary>
	public static int st1c;
	public static int st1n;
	public static int st2;
	public static int st2c;
	public static int st2n;
	public static int st3;
	public static int st3c;
	public static int st3n;
	public static int st4;
	public static int st4c;
	public static int st4n;
	public static int st5;
	public static int st5c;
	public static int st5n;
	public static int st6;
	public static int st6c;
	public static int st6n;
	public static int st7;
	public static int st7c;
	public static int st7n;
	public static int st8;
	public static int st8c;
	public static int st8n;
	public static int st9;
	public static int st9c;
	public static int st9n;
	public static int st10;
	public static int st10c;
	public static int st10n;

	// Use this for initialization
	virtual public void Start () {
	
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
	}
}
