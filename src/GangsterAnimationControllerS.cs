using UnityEngine;

/// <summary>
/// Plays the gunman's animations that GangsterS asks for by name.
/// </summary>
public class GangsterAnimationControllerS : MonoBehaviour {
	public void playAnimByName(string name){
		animation.CrossFade(name);
	}
}
