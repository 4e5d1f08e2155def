using UnityEngine;

/// <summary>
/// Runs the round: its Start begins it, and game over ends it.
/// </summary>
public class GameManagerR : MonoBehaviour {
	public static int rewardCoins=0;
	public bool bGameOver=false;
	public bool bWin=false;
	void Awake () {
		GameR.gameManager=this;
	}
	void Start () {
		rewardCoins=0;
		GameR.gameState=GameState.Gameing;
	}
	public void SetbGameOver(bool b){
		bGameOver=b;
		if(b){
			GameR.gameState=GameState.GameOver;
		}
	}
	public void SetbWin(bool b){
		bWin=b;
	}
}
