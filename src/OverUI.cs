using UnityEngine;

/// <summary>
/// The game-over screen. It keeps what it shows and logs it.
/// </summary>
public class OverUI : MonoBehaviour {
	public static OverUI overUIScript;
	// -1 while hidden; 0 is the win screen.
	public int shownOver=-1;
	void Awake () {
		overUIScript=this;
	}
	public void ShowGameOver(int i){
		shownOver=i;
		Debug.Log("Game over screen "+i+(i==0 ? ": you win" : ""));
	}
}
