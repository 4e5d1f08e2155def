using UnityEngine;

/// <summary>
/// The player, on the Player object: coins and blood.
/// </summary>
public class PlayerRManager : MonoBehaviour {
	public static PlayerRManager player;
	public int coins=0;
	public float blood=100;
	void Awake () {
		player=this;
	}
	public void ApplyDamage(float damage){
		blood-=damage;
	}
}
