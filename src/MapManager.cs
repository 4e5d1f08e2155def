/*
 * Registers itself with GameR in Awake; curSelectMap ends the gangster points' tag.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
	public int curMapIndex=0;
	void Awake () {
		GameR.mapManager=this;
	}
}
