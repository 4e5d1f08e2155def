using UnityEngine;

public class GameRes : MonoBehaviour {
	// The tracer prefab drawn along a gunman's shot.
	public Transform lineEf;
	void Awake () {
		GamePlayR.gameRes=this;
	}
}
