using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one round of the default mode on map 0 as the host would, with the stand-in for the Unity
/// engine. Arguments: level and random seed.
/// </summary>
public class Program {
	public static void Main(string[] args){
		GangsterManagerS.curSelectLevel=args.Length>0 ? int.Parse(args[0]) : 1;
		Random.seed=args.Length>1 ? int.Parse(args[1]) : 4;
		BuildScene();
		Dictionary<GangsterS,float> reloadStart=new Dictionary<GangsterS,float>();
		float nextShot=3;
		float nextPrint=0;
		while(OverUI.overUIScript.shownOver<0 && Time.time<600){
			Host.Step(1/30f);
			GameObject[] live=GameObject.FindGameObjectsWithTag("Gangsters");
			bool print=Time.time>=nextPrint;
			string states="";
			foreach(GameObject go in live){
				GangsterS g=go.GetComponent<GangsterS>();
				if(print){
					states+=" "+g.gState;
				}
				// The reload clip's animation event, 2 s into each Reload.
				if(g.gState!=GangsterStateS.Reload){
					reloadStart.Remove(g);
				}else if(!reloadStart.ContainsKey(g)){
					reloadStart[g]=Time.time;
				}else if(Time.time-reloadStart[g]>=2){
					go.SendMessage("ReloadComplete");
				}
			}
			if(print){
				Debug.Log(Time.time.ToString("0.0")+"s blood "+PlayerRManager.player.blood.ToString("0.0")+", coins "+PlayerRManager.player.coins
					+", kills "+GangsterManagerS.gCountKilled_DefaultMode+"/"+GangsterManagerS.gCountOneLevel_DefaultMode+":"+states);
				nextPrint+=2;
			}
			// The player's gun hits a random live gunman, now and then on the head.
			if(Time.time>=nextShot && live.Length>0){
				live[Random.Range(0,live.Length)].SendMessage("ApplyDamage",Random.value<0.15f);
				nextShot=Time.time+Random.Range(0.2f,0.9f);
			}
		}
		Debug.Log(GameR.gameManager.bWin ? "The level is won." : "The level is not won.");
	}

	/// <summary>
	/// Empties the scene and builds map 0 in it: the managers, HUD and sounds, the player, the
	/// gangster and hide points, a wall, and the gunman prefab kept out of the scene.
	/// </summary>
	public static void BuildScene(){
		Host.Clear();
		GameObject game=new GameObject("Game");
		game.AddComponent<MapManager>();
		WeaponManager weaponManager=game.AddComponent<WeaponManager>();
		weaponManager.weapons=new Weapon[]{new Weapon()};
		weaponManager.weapons[0].attackPower=12;
		game.AddComponent<GameManagerR>();
		GameObject lineEf=Make("lineEf","lineEf",null,0,0,0);
		Host.Prefab(lineEf);
		game.AddComponent<GameRes>().lineEf=lineEf.transform;
		GameSoundResPlayR sounds=game.AddComponent<GameSoundResPlayR>();
		sounds.die=new AudioClip[]{Clip("die1"),Clip("die2")};
		sounds.ak47Shoot=Clip("ak47Shoot");
		sounds.ak37Clipout=Clip("ak47Clipout");
		sounds.ak47Clipin=Clip("ak47Clipin");
		sounds.m4shoot=new AudioClip[]{Clip("m4shoot1"),Clip("m4shoot2")};
		sounds.m4clipout=Clip("m4clipout");
		sounds.m4clipin=Clip("m4clipin");
		sounds.hit=Clip("hit");
		sounds.nice=Clip("nice");
		sounds.moneyTake=Clip("moneyTake");
		sounds.gDie=Clip("gDie");
		game.AddComponent<QDT>();
		game.AddComponent<OverUI>();
		game.AddComponent<PlayUI>();
		game.AddComponent<GangsterManagerS>().gangsterPrefab=GangsterPrefab();

		GameObject player=Make("Player","Player",null,0,0,0);
		player.AddComponent<PlayerRManager>();
		BoxCollider body=player.AddComponent<BoxCollider>();
		body.size=new Vector3(1,2,1);
		body.center=new Vector3(0,1,0);
		Make("TowardTo","TowardTo",player.transform,0,1.5f,0);
		Make("GangstersPoint","GangstersPoint0",null,-8,0,20);
		Make("GangstersPoint","GangstersPoint0",null,0,0,22);
		Make("GangstersPoint","GangstersPoint0",null,8,0,20);
		Make("GangstersPoint","GangstersPoint0",null,14,0,12);
		Make("GangstersHidePoint","GangstersHidePoint0",null,-5,0,15);
		Make("GangstersHidePoint","GangstersHidePoint0",null,5,0,16);
		Make("GangstersHidePoint","GangstersHidePoint0",null,12,0,11);
		// The wall hides the points on the right from the player.
		Make("Wall","Untagged",null,9,0,8).AddComponent<BoxCollider>().size=new Vector3(14,6,1);
	}

	static GameObject GangsterPrefab(){
		GameObject g=Make("Gangster","Gangsters",null,0,0,0);
		GangsterS ai=g.AddComponent<GangsterS>();
		g.AddComponent<GangsterSoundControllerS>();
		g.AddComponent<GangsterAnimationControllerS>();
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<CharacterController>();
		g.AddComponent<Animation>();
		ai.fireEffect=Make("fireEffect","Untagged",g.transform,0,1.4f,0.8f);
		ai.fireEffect.AddComponent<ParticleSystem>();
		ai.ak47Obj=Make("ak47Obj","Untagged",g.transform,0.2f,1.3f,0.3f);
		ai.ak47ShootPos=Make("ak47ShootPos","Untagged",ai.ak47Obj.transform,0,0.1f,0.5f).transform;
		ai.shotGunObj=Make("shotGunObj","Untagged",g.transform,0.2f,1.3f,0.3f);
		ai.shotGunShootPos=Make("shotGunShootPos","Untagged",ai.shotGunObj.transform,0,0.1f,0.6f).transform;
		ai.bfObj=Make("bfObj","Untagged",g.transform,0,1,0);
		ai.bfObj.AddComponent<Renderer>();
		Host.Prefab(g);
		return g;
	}

	static GameObject Make(string name,string tag,Transform parent,float x,float y,float z){
		GameObject go=new GameObject(name);
		go.tag=tag;
		go.transform.parent=parent;
		go.transform.localPosition=new Vector3(x,y,z);
		return go;
	}

	// A blank clip.
	static AudioClip Clip(string name){
		return new AudioClip(name,0.5f);
	}
}
