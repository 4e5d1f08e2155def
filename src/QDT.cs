using UnityEngine;

/// <summary>
/// The HUD. It keeps what it shows and logs it.
/// </summary>
public class QDT : MonoBehaviour {
	public static QDT qdt;
	public int coins=0;
	public float enemyBlood=1;
	public bool bHeadShot=false;
	void Awake () {
		qdt=this;
	}
	public void ShowCoins(int c){
		coins=c;
		Debug.Log("HUD: +"+c+" coins");
	}
	// From 0 to 1.
	public void showEnemyBlood(float blood){
		enemyBlood=blood;
		Debug.Log("HUD: enemy blood "+blood.ToString("0.00"));
	}
	public void ShowHeadShot(){
		bHeadShot=true;
		Debug.Log("HUD: HEADSHOT");
	}
}
