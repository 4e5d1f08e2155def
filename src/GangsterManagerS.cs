using UnityEngine;

/// <summary>
/// Starts the round of the default mode and spawns its waves of gunmen.
/// </summary>
public class GangsterManagerS : MonoBehaviour {
	public static GangsterManagerS gangsterManagerScript;
	public static int curSelectLevel=1;
	public static int headshots=0;
	public static int gCountKilled_DefaultMode=0;
	// The level's kill quota.
	public static int gCountOneLevel_DefaultMode=6;
	public GameObject gangsterPrefab;
	void Awake () {
		gangsterManagerScript=this;
	}
	// A new round: the per-round statics are cleared and the first wave is spawned.
	void Start () {
		GangsterS.ResetGangster();
		GangsterS.gangsterPoints=null;
		GangsterS.hidePoints=null;
		GangsterS.crossFireState=CrossFireState.None;
		gCountKilled_DefaultMode=0;
		headshots=0;
		makeGangstersWaveDefaultMode();
	}
	/// <summary>
	/// Puts one gunman on each of the current map's gangster points, no more than the kills still
	/// missing from the quota.
	/// </summary>
	public void makeGangstersWaveDefaultMode(){
		GameObject[] points=GameObject.FindGameObjectsWithTag("GangstersPoint"+GameR.mapManager.curMapIndex);
		int missing=gCountOneLevel_DefaultMode-gCountKilled_DefaultMode;
		for(int i=0;i<points.Length && i<missing;i++){
			Instantiate(gangsterPrefab,points[i].transform.position,points[i].transform.rotation);
		}
	}
}
