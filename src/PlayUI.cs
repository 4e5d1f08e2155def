using UnityEngine;

/// <summary>
/// The play screen: the player's hide and crouch buttons.
/// </summary>
public class PlayUI : MonoBehaviour {
	public static PlayUI playUIScript;
	public bool bHide=false;
	public bool bCrouch=false;
	void Awake () {
		playUIScript=this;
	}
}
