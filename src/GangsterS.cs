/*
 * Runs one enemy gunman. Start rolls his gun, his skin and his combat stats, which scale with the
 * selected level. While the game is in play, Update calls DoPlay, which picks and plays an
 * animation for the current state. It then calls DoNavMeshAgent, which moves the navigation agent
 * and fires, and DoAI, which moves him into combat. Static fields are shared by every gunman: the
 * cross-fire flag, the point lists and the counters that cap how many fight at once. Hits arrive
 * through ApplyDamage, which calls Killed; on death he pays coins through RoleDie and may start
 * the next wave or the win screen.
 */
using UnityEngine;

public class GangsterS : MonoBehaviour {
	/// <summary>
	/// Shared by every gunman. The first hit on any of them moves it from None to CrossFire, and
	/// only then does DoAI start moving gunmen into fights.
	/// </summary>
	public static CrossFireState crossFireState;
	CharacterController cc;
	public GameObject fireEffect;
	public Transform ak47ShootPos;
	public Transform shotGunShootPos;
	ParticleSystem fireEffectParticleSystem;
	/// <summary>
	/// Start overwrites this with the cast of 0 or 1. The AK47 value uses the AK47 model and
	/// sounds; any other value uses the shotgun model and the M4 sounds.
	/// </summary>
	GunType gunType=GunType.M4;
	Transform shootPos;
	
	public GangsterStateS gState=GangsterStateS.Idle;
	public IDLE gIdle;
	public READYFIGHT gReadyFight;
	public FIGHTING gFighting;
	DIE gDie;
	public HIDE gHide;
	RELOAD gReload;
	public FINDINGPLAYER gFindingPlayer;
	
	public GameObject ak47Obj;
	public GameObject shotGunObj;
	public GameObject bfObj;
	
	NavMeshAgent man;
	/// <summary>
	/// The most gunmen allowed in a fighting slot at once; DoAI compares hasFightingGCount against
	/// it.
	/// </summary>
	public static int fightingGCount=1;
	static int readyFightGCount=2;
    Transform moveTarget;
    Transform hideTarget;
    /// <summary>
    /// Filled by tag only while null, so the first gunman to run Start fills them for all later
    /// ones.
    /// </summary>
    public static GameObject[] gangsterPoints;
    public static GameObject[] hidePoints;
	int rewardCoins=0;
	static GameObject playerObj;
	/// <summary>
	/// Zero means no timer is running. The idle, fighting and searching timers all share this
	/// field, with TIMELONG as their length in seconds.
	/// </summary>
	float starTime=0;
	/// <summary>
	/// Zero means the shot timer has not started. ShootGun sets it on its first call, so the first
	/// shot waits a full interval.
	/// </summary>
	float beginShootTime=0;
	float gBlood=100;
	float defense=1;
    float attackforce=5; 
	float hitPlayRandom=0.5f;
    float TIMELONG=10.5f;
	/// <summary>
	/// Starts at 10 seconds and is rolled again by setGunProperty on every fighting or searching
	/// frame.
	/// </summary>
	float shootTimeInterval=10;
	static float moveFight=0.3f;
	static float moveToMoveFight=0.15f;
	/// <summary>
	/// Counts down once per shot, hit or miss. At zero ShootGun sends the gunman to Reload, and
	/// ReloadComplete refills it to 20.
	/// </summary>
	float bulletsPerClip=20;
	/// <summary>
	/// Result of the last line-of-sight check in ShootGun. False forces the next fighting pose
	/// DoPlay picks to be a moving one.
	/// </summary>
	bool bShootPlayer=true;
	/// <summary>
	/// Gunmen holding a fighting slot. DoAI and ApplyDamage raise it, DoPlay and Killed lower it,
	/// and ResetGangster zeroes it. As a static it outlives single gunmen.
	/// </summary>
	static int hasFightingGCount=0;
	static int hasReadyFightGCount=0;
	/// <summary>
	/// Last time TowardPlayer let a shot through while the gunman was still turning.
	/// </summary>
	float intervalShootingTime;
	static Transform towardPlayer;
	/// <summary>
	/// Outside play this limits DoPlay to one call per 0.2 seconds.
	/// </summary>
	float DoPlayTime;
	float DoNavTime;
	int hitedCount=0;
	/// <summary>
	/// Both branches draw a gap between shots from [0.5,1.1) seconds. It is called on every
	/// fighting frame, so the interval keeps changing while the shot timer runs.
	/// </summary>
	void setGunProperty(){
		if(gunType==GunType.AK47){
			shootTimeInterval=Random.Range(0.5f,1.1f);
		}else{
			shootTimeInterval=Random.Range(0.5f,1.1f);
		}
	}
	void Start () {
		cc = GetComponent<CharacterController>();
		fireEffectParticleSystem=fireEffect.GetComponent<ParticleSystem>();
		// Integer Random.Range excludes its upper bound, so the cast is of 0 or 1.
		gunType=(GunType)(Random.Range(0,2));
		if(gunType==GunType.AK47){
			shotGunObj.SetActiveRecursively(false);
			bulletsPerClip=20;
			shootPos=ak47ShootPos;
		}else{
			ak47Obj.SetActiveRecursively(false);
			bulletsPerClip=20;
			shootPos=shotGunShootPos;
		}
		
        if (gangsterPoints == null)
        {
            // The tag is built by appending the current map index, so each map uses its own set of
            // points.
            gangsterPoints = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameR.mapManager.curMapIndex);
        }
        if (hidePoints == null)
        {
            hidePoints = GameObject.FindGameObjectsWithTag("GangstersHidePoint" + GameR.mapManager.curMapIndex);
        }
		man=GetComponent<NavMeshAgent>();
		
		BfTexture();
		int level = GangsterManagerS.curSelectLevel;
		// A lower defense means less damage taken per hit. The floor is 0.2. For example, level 10
		// gives minDefense=0.5 and defense in [0.5,1.1); level 16 and above stay at 0.2.
		float minDefense=(1-0.05f*level);
		if(minDefense<0.2f){
			minDefense=0.2f;
		}
		defense=Random.Range(minDefense,1.1f);
		// At levels 1 and 2 the roll is overridden and every gunman takes full damage.
		if(level<=2){
			defense=1;
		}
		// The chance of picking a moving fighting pose. Level 5 gives an upper bound of 0.2, so
		// the roll is in [0.1,0.2). The 0.5 cap is reached at level 20.
		moveFight=level*0.02f+0.1f;
		if(moveFight>0.5f){
			moveFight=0.5f;
		}
		moveFight=Random.Range(0.1f,moveFight);
		
		// Level 5 gives 0.35. The 0.8 cap is reached at level 14.
		moveToMoveFight=level*0.05f+0.1f;
		if(moveToMoveFight>=0.8f){
			moveToMoveFight=0.8f;
		}
		moveToMoveFight=Random.Range(0.1f,moveToMoveFight);
		
		// Damage per hit on the player. Level 10 gives an upper bound of 7, so the roll is in
		// [5,7). At level 2 the floor drops to 2.5 and the bound is 2.9.
		float min=5;
		if(level<=2){
			min=2.5f;
		}
		attackforce=level*0.2f+min;
		if(attackforce>45){
			attackforce=45;
		}
		attackforce=Random.Range(min,attackforce);
		
		// The chance that a shot with a clear line hits. Level 10 gives 0.6, so the roll is in
		// [0.45,0.6). The 0.8 cap is passed at about level 24.
		hitPlayRandom=0.45f+level*0.015f;
		if(hitPlayRandom>0.8f){
			hitPlayRandom=0.8f;
		}
		hitPlayRandom=Random.Range(0.45f,hitPlayRandom);
		
		// Lower defense means a bigger reward: defense 0.5 gives 10 and defense 1 gives 5.
		rewardCoins=(int)(5f/defense);
	}
	/// <summary>
	/// Puts one of three textures, loaded from Resources by name, on the body model.
	/// </summary>
	void BfTexture(){
		int bft = Random.Range(0, 3);
		switch (bft)
		{
			case 0:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("role");
                break;
			case 1:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("role_02");
                break;
			case 2:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("role_03");
                break;
		}
	}
	/// <summary>
	/// In play all three steps run every frame. Otherwise only the animation is kept up, every 0.2
	/// seconds, with no movement, shooting or AI.
	/// </summary>
	void Update () {
		if(GameR.gameState==GameState.Gameing){
			if(gState==GangsterStateS.Idle){
				if(crossFireState==CrossFireState.None){
					gState=GangsterStateS.Idle; 
				}
			}
			DoPlay();
			DoPlayTime=Time.time;
			DoNavMeshAgent();
			DoAI();
			
		}else{
			if((Time.time-DoPlayTime)>0.2f){
				DoPlay();
				DoPlayTime=Time.time;
			}
		}
	}
	[HideInInspector]
	public static bool bLookDownMap;
	[HideInInspector]
	public bool bTop;
	/// <summary>
	/// When the sub-state for the current state is None, it rolls a new one, then plays its
	/// animation. Update calls it before DoNavMeshAgent, so movement sees this frame's choice.
	/// </summary>
	void DoPlay(){
		switch(gState){
				case GangsterStateS.Idle:
					if(gIdle==IDLE.None){
						if(bTop){
							gIdle=(IDLE)Random.Range(3,5);
						}else{
							gIdle=(IDLE)Random.Range(1,5);
						}
					}
					PlayIdle();
					break;
				case GangsterStateS.ReadyFight:
					if(gReadyFight==READYFIGHT.None){
						gReadyFight=(READYFIGHT)(Random.Range(1,3));
					}
					PlayReadyFight();
					break;
				case GangsterStateS.Hide:
					if(gHide==HIDE.None){
						if(bTop){
							gState=GangsterStateS.ReadyFight; 
						}else{
							gHide=(HIDE)Random.Range(1,2);
						}
					}
					PlayHide();
					break;
				case GangsterStateS.Fighting:
					if(gFighting==FIGHTING.None){
						if(bLookDownMap){
							if(bTop){
								gFighting=(FIGHTING)(Random.Range(10,12));
							}else{
								// Random.value below moveFight, or no line of sight at the last
								// shot, gives a moving pose. Otherwise he stays put and shoots.
								if(Random.value<moveFight || !bShootPlayer){
									gFighting=(FIGHTING)(Random.Range(7,10));
								}else{
									gFighting=(FIGHTING)(Random.Range(10,12));
								}
							}
						}else{
							if(bTop){
								gFighting=(FIGHTING)(Random.Range(4,6));
							}else{
								if(Random.value<moveFight || !bShootPlayer){
									gFighting=(FIGHTING)(Random.Range(1,4));
								}else{
									gFighting=(FIGHTING)(Random.Range(4,6));
								}
							}
						}
					}
					PlayFight();
					break;
				case GangsterStateS.Reload:
					// The reload pose follows the current fighting pose. Poses not listed leave
					// gReload unchanged.
					switch(gFighting){
						case FIGHTING.walk_ShootFront:
						case FIGHTING.run_ShootFront:
						case FIGHTING.walk_ShootUp:
						case FIGHTING.run_ShootUp:
						gReload=RELOAD.run_reload;
							break;
						case FIGHTING.stand_ShootFront:
						case FIGHTING.stand_ShootUp:
						gReload=RELOAD.stand_reload;
							break;
						case FIGHTING.crouch_ShootFront:
						case FIGHTING.crouch_ShootUp:
						gReload=RELOAD.crouch_reload;
							break;
					}
					PlayReload();
					break;
				case GangsterStateS.Die:
					// gDie stays set after the first roll, so the death animation and sound start
					// only once.
					if(gDie==DIE.None){
						gDie=(DIE)(Random.Range(1,6));
						PlayDie();
					}
					break;
				case GangsterStateS.FindingPlayer:
					if(gFindingPlayer==FINDINGPLAYER.None){
						// A top gunman gives up his fighting slot while he waits ready.
						if(bTop){
							gState=GangsterStateS.ReadyFight; 
							hasFightingGCount--;
						}else{
							gFindingPlayer=(FINDINGPLAYER)(Random.Range(1,2));
						}
					}
					PlayFindPlayer();
					break;
		}
	}
	/// <summary>
	/// A walking idle heads to moveTarget at 1.8. Within 1 flat unit it switches to a standing idle
	/// for 2 to 5.1 seconds, and setting starTime stops the default branch from rolling its own
	/// length. When a standing idle runs out, gIdle goes back to None, so DoPlay rolls again next
	/// frame.
	/// </summary>
	void DoNavMeshAgentIdle(){
		switch(gIdle){
				case IDLE.Walk_Free1:
				case IDLE.Walk_Free2:
					man.SetDestination(moveTarget.position);
					man.speed=1.8f;
					if(Distance2Pos(transform.position,man.destination)<1){
						gIdle=(IDLE)(Random.Range(3,5));
						moveTarget=null;
						starTime=Time.time;
						TIMELONG=Random.Range(2.0f,5.1f);
					}
					break;
				default:
					man.Stop();
					if(starTime==0){
						starTime=Time.time;
						TIMELONG=Random.Range(5.5f,10.5f);
					}
					if(Time.time-starTime>=TIMELONG){
						gIdle=IDLE.None;
						starTime=0;
					}
					break;
		}
		
	}
	/// <summary>
	/// Picks one random hide point and runs to it. Within 1 unit (3D distance here) it turns toward
	/// the player, and once TowardPlayer2 reports no more turning the gunman becomes ReadyFight.
	/// </summary>
	void DoHide(){
		if(hideTarget==null){
			hideTarget=hidePoints[Random.Range(0, hidePoints.Length)].transform;
		}
		
		man.SetDestination(hideTarget.position);
		if(Vector3.Distance(transform.position,man.destination)<1){
			if(TowardPlayer2()==false){
				gState=GangsterStateS.ReadyFight; 
			}
		}
	}
	/// <summary>
	/// Fires at most once per shootTimeInterval. While the player's hide flag is set it returns
	/// early, leaving the timer running, so a shot goes off as soon as the flag clears.
	/// </summary>
	void ShootGun(){
		if(beginShootTime==0){
			beginShootTime=Time.time;
		}
		if((Time.time-beginShootTime)>=shootTimeInterval){
			if(PlayUI.playUIScript.bHide){
				return;
			}
			// FindPlayer can move the gunman into FindingPlayer when something blocks the line.
			bShootPlayer=FindPlayer();
			//Play fire effect
			fireEffect.transform.position=shootPos.position;
			fireEffect.transform.rotation=shootPos.rotation;
			fireEffectParticleSystem.Play();
			if(playerObj==null){
				playerObj=GameObject.FindGameObjectWithTag("Player");
			}
			// A hit, which needs a clear line to the player, applies damage and draws the tracer
			// straight at the player. A miss offsets the tracer 1.2 to 2 units up or down and left
			// or right.
			if(bShootPlayer && Random.value<=hitPlayRandom){
				playerObj.SendMessage("ApplyDamage",attackforce, SendMessageOptions.DontRequireReceiver);
				Instantiate(GamePlayR.gameRes.lineEf,fireEffectParticleSystem.transform.position,Quaternion.LookRotation(-fireEffectParticleSystem.transform.position+towardPlayer.position));
			}else{
				Vector3 tpp=towardPlayer.position;
				if(Random.Range(0,10)>=5){
					tpp.y+=Random.Range(1.2f,2.0f);
				}else{
					tpp.y+=Random.Range(-2f,-1.2f);
				}
				if(Random.Range(0,10)>=5){
					tpp.x+=Random.Range(1.2f,2.0f);
				}else{
					tpp.x+=Random.Range(-2f,-1.2f);
				}
				Instantiate(GamePlayR.gameRes.lineEf,fireEffectParticleSystem.transform.position,Quaternion.LookRotation(-fireEffectParticleSystem.transform.position+tpp));
			}
			bulletsPerClip--;
			beginShootTime=Time.time;
			if(gunType==GunType.AK47){
				SendMessage("AK47ShootSound");
			}else{
				SendMessage("GunShootSound");
			}
		}
		
		// Clearing beginShootTime makes the first shot after reload wait a full interval. The
		// state change ends fighting, so the clip sound plays once.
		if(bulletsPerClip<=0){
			gState=GangsterStateS.Reload;
			beginShootTime=0;
			if(gunType==GunType.AK47){
				SendMessage("AK47ClipSound");
			}else{
				SendMessage("GunClipSound");
			}
		}
	}
	/// <summary>
	/// Refills the clip and goes back to Fighting unless the gunman has died. The fighting slot is
	/// kept through Reload, so the counter does not change.
	/// </summary>
	void ReloadComplete(){
		if(gState!=GangsterStateS.Die){
			bulletsPerClip=20;
			gState=GangsterStateS.Fighting;
		}
	}
	void DoNavMeshAgentReadyFight(){
		man.Stop();
	}
	/// <summary>
	/// Moving poses walk at 1.8 or run at 3.5 to moveTarget. On arrival they switch to a stationary
	/// pose from the matching set, held for 5.1 to 10.1 seconds. Stationary poses stop the agent,
	/// and when their time runs out they reset gFighting to None so DoPlay rolls a new pose.
	/// Whatever the pose, setGunProperty rolls the shot gap again.
	/// </summary>
	void DoNavMeshAgentFighting(){
		switch(gFighting){
				case FIGHTING.walk_ShootFront:
				case FIGHTING.run_ShootFront:
				case FIGHTING.run_free1:
					man.SetDestination(moveTarget.position);
					if(gFighting==FIGHTING.walk_ShootFront){
						man.speed=1.8f;
					}else{
						man.speed=3.5f;
					}
					if(Distance2Pos(transform.position,man.destination)<1){
						gFighting=(FIGHTING)(Random.Range(4,6));
						moveTarget=null;
						starTime=Time.time;
						TIMELONG=Random.Range(5.1f,10.1f);
					}
					setGunProperty();
					break;
				case FIGHTING.walk_ShootUp:
				case FIGHTING.run_ShootUp:
				case FIGHTING.run_free3:
					man.SetDestination(moveTarget.position);
					if(gFighting==FIGHTING.walk_ShootUp){
						man.speed=1.8f;
					}else{
						man.speed=3.5f;
					}
					if(Distance2Pos(transform.position,man.destination)<1){
						gFighting=(FIGHTING)(Random.Range(10,12));
						moveTarget=null;
						starTime=Time.time;
						TIMELONG=Random.Range(5.1f,10.1f);
					}
					setGunProperty();
					break;
				
				case FIGHTING.stand_ShootFront:
				case FIGHTING.crouch_ShootFront:
				case FIGHTING.stand_ShootUp:
				case FIGHTING.crouch_ShootUp:
					man.Stop();
					if(starTime==0){
						starTime=Time.time;
						TIMELONG=Random.Range(5.5f,10.5f);
					}
					if(Time.time-starTime>=TIMELONG){
						gFighting=FIGHTING.None;
						starTime=0;
					}
					setGunProperty();
					break;
		}
		// The run_free poses never shoot. Other poses shoot only when TowardPlayer allows it.
		if(gFighting!=FIGHTING.run_free1 && gFighting!=FIGHTING.run_free2 && gFighting!=FIGHTING.run_free3 && gFighting!=FIGHTING.run_free && TowardPlayer()==false){
			ShootGun();
		}
		
	}
	
	/// <summary>
	/// Every 3 to 5 seconds it clears moveTarget so DoNavMeshAgent picks a new point. Meanwhile the
	/// gunman runs and checks the line each frame. When he sees the player again he goes back to
	/// Fighting with a freshly rolled pose and still holds his slot.
	/// </summary>
	void DoNavMeshAgentFindingPlayer(){
		if(playerObj==null){
			playerObj=GameObject.FindGameObjectWithTag("Player");
		}
		if(starTime==0){
			starTime=Time.time;
			TIMELONG=Random.Range(3f,5f);
		}
		if(Time.time-starTime>=TIMELONG){
			moveTarget=null;
			starTime=0;
		}

		switch(gFindingPlayer){
				case FINDINGPLAYER.run_free:
					// moveTarget may have been cleared a few lines above, so the destination is
					// only set when one exists.
					if(moveTarget){
						man.SetDestination(moveTarget.position);
					}
					man.speed=3.5f;
					if(FindPlayer()==true){
						gState=GangsterStateS.Fighting;
						if(bLookDownMap){
							gFighting=(FIGHTING)(Random.Range(7,9));
						}else{
							gFighting=(FIGHTING)(Random.Range(4,6));
						}
						moveTarget=null;
						starTime=Time.time;
						TIMELONG=Random.Range(5.1f,10.1f);
					} 
					if(Distance2Pos(transform.position,man.destination)<1){
						moveTarget=null;
					}
					setGunProperty();
					break;
		}
	}
	/// <summary>
	/// Whenever moveTarget is empty it picks a new one, with a 50/50 split between gangster points
	/// and hide points, so both arrays need at least one entry. Reload and Die have no movement
	/// branch.
	/// </summary>
	void DoNavMeshAgent(){
		if(moveTarget==null){ 
			GameObject gobj;
			if(Random.value>0.5f){
				gobj=gangsterPoints[Random.Range(0, gangsterPoints.Length)];
			}else{
				gobj=hidePoints[Random.Range(0, hidePoints.Length)];
			}
			if(gobj){
				moveTarget=gobj.transform;
			}
		}
		if(gState==GangsterStateS.Idle){
			DoNavMeshAgentIdle();
		}else if(gState==GangsterStateS.Fighting){
			DoNavMeshAgentFighting();
		}else  if(gState==GangsterStateS.ReadyFight){
			DoNavMeshAgentReadyFight();
		}else if(gState==GangsterStateS.Hide){
			DoHide();
		}
		else if(gState==GangsterStateS.FindingPlayer){
			DoNavMeshAgentFindingPlayer();
		}
	}
	/// <summary>
	/// Acts only once cross fire has begun. With fightingGCount at 1, the first idle or ready
	/// gunman whose Update runs takes the slot, and idle gunmen after that go to Hide.
	/// </summary>
	void DoAI(){
		if(crossFireState==CrossFireState.CrossFire){
			if(hasFightingGCount<fightingGCount){
				if(gState==GangsterStateS.Idle || gState==GangsterStateS.ReadyFight){
					gState=GangsterStateS.Fighting;
					hasFightingGCount++;
				}
			}else{
				if(gState==GangsterStateS.Idle){
					gState=GangsterStateS.Hide;
				}
			}
		}
	}
	/// <summary>
	/// Entry point for a hit. Once the gunman is dead, hits are ignored.
	/// </summary>
	public void ApplyDamage(bool bHitHead)
	{
		if(gState!=GangsterStateS.Die){
			if(crossFireState==CrossFireState.None){
				crossFireState=CrossFireState.CrossFire;
			}
			// A gunman who is hit has a one-in-two chance to start fighting at once. He takes a
			// fighting slot unless he holds one already, reloading or searching.
			if(gState!=GangsterStateS.Fighting && Random.value>0.5f){
				if(gState!=GangsterStateS.Reload && gState!=GangsterStateS.FindingPlayer){
					hasFightingGCount++;
				}
				gState=GangsterStateS.Fighting;
			}
			// The hit count decides the coin reward in RoleDie.
			hitedCount++;
			Killed(bHitHead);
		}
	}
	
	/// <summary>
	/// The reward comes from how many hits the gunman took. It is added to the session total and to
	/// the player's coins, then shown on screen.
	/// </summary>
	protected void RoleDie()
	{
		int rewards = NumericalZombieModeManager.rewardCoins(hitedCount);
		
		GameManagerR.rewardCoins += rewards;
		
		PlayerRManager.player.coins += rewards;
		
		QDT.qdt.ShowCoins(rewards);
	}
	
	/// <summary>
	/// Damage is the selected weapon's attackPower times defense, doubled for a head shot. With
	/// attackPower 40 and defense 0.5, a head shot takes 40 of the starting 100. The health bar
	/// gets gBlood as a 0 to 1 fraction.
	/// </summary>
	public void Killed(bool bHitHead)
	{
		if(bHitHead==true){
			gBlood -=2*(GameR.weaponManager.GetCurSelectWeapon().attackPower*defense);
		}else{
			gBlood -=(GameR.weaponManager.GetCurSelectWeapon().attackPower*defense);
		}
		if(gBlood>0){
			QDT.qdt.showEnemyBlood(0.01f*gBlood);
			GameSoundResPlayR.gameSoundResPlayR.PlayHit();
			return;
		}else{
			gBlood=0;
			if(bHitHead)
			{
			    QDT.qdt.ShowHeadShot();
			    GangsterManagerS.headshots++;
			    GameSoundResPlayR.gameSoundResPlayR.PlayNiceSound();
			}
			GameSoundResPlayR.gameSoundResPlayR.PlayMoneyTake();
		
			RoleDie();
			
			GangsterManagerS.gCountKilled_DefaultMode++;
			
			QDT.qdt.showEnemyBlood(0);
			// Retagging keeps the corpse out of the Gangsters search below.
			this.gameObject.tag="GangstersDeath";
			man.Stop();
			if(man){
					Destroy(man);
					man=null;
			}
			// The slot in the fighting or ready counters is released before the state becomes Die.
			// Otherwise the counts would never drop. A searching fighter still holds his slot.
			if(gState==GangsterStateS.Fighting || gState==GangsterStateS.Reload || gState==GangsterStateS.FindingPlayer){
				hasFightingGCount--;
			}else if(gState==GangsterStateS.ReadyFight){
				hasReadyFightGCount--;
			}
			gState=GangsterStateS.Die;
			 
			//play die sound
			GameSoundResPlayR.gameSoundResPlayR.PlayGDie();
			// With no gunmen tagged Gangsters left, the level is won once the kill count reaches
			// the level quota. Otherwise the next wave is spawned.
			GameObject[] gslist=GameObject.FindGameObjectsWithTag("Gangsters");
			
			if(gslist.Length==0){
				if(GangsterManagerS.gCountKilled_DefaultMode>=GangsterManagerS.gCountOneLevel_DefaultMode)
				{
					//Game Win
					GameR.gameManager.SetbGameOver(true);
					GameR.gameManager.SetbWin(true);
					
					OverUI.overUIScript.ShowGameOver(0);
				}else{
					GangsterManagerS.gangsterManagerScript.makeGangstersWaveDefaultMode();
				}
			}
		}
	}
	/// <summary>
	/// The counters are static and outlive single gunmen, so this zeroes them for a new round.
	/// </summary>
	public static void ResetGangster(){
		hasFightingGCount=0;
		hasReadyFightGCount=0;
	}
	/// <summary>
	/// Animations are played by sending their name to playAnimByName. DontRequireReceiver means no
	/// error is raised when nothing handles it.
	/// </summary>
	void PlayIdle(){
		
		switch(gIdle){
				case IDLE.Walk_Free1:
					SendMessage("playAnimByName","walk_free1", SendMessageOptions.DontRequireReceiver);
					break;
				case IDLE.Walk_Free2:
					SendMessage("playAnimByName","walk_free2", SendMessageOptions.DontRequireReceiver);
					break;
				case IDLE.Idle_Stand1:
					SendMessage("playAnimByName","idle_stand_free1", SendMessageOptions.DontRequireReceiver);
					break;
				case IDLE.Idle_Stand2:
					SendMessage("playAnimByName","idle_stand_free2", SendMessageOptions.DontRequireReceiver);
					break;
		}
	}
	void PlayReadyFight(){
		switch(gReadyFight){
				case READYFIGHT.Idle_Crouch:
					SendMessage("playAnimByName","idle_crouch", SendMessageOptions.DontRequireReceiver);
					break;
				case READYFIGHT.Idle_Stand:
					SendMessage("playAnimByName","idle_stand", SendMessageOptions.DontRequireReceiver);
					break;
		}
	}
	
	void PlayHide(){
		if(gHide==HIDE.run_free){
			man.speed=3.5f;
			SendMessage("playAnimByName","run_free", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	void PlayFindPlayer(){
		if(gFindingPlayer==FINDINGPLAYER.run_free){
			man.speed=3.5f;
			SendMessage("playAnimByName","run_free", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	void PlayFight(){
		switch(gFighting){
				case FIGHTING.walk_ShootFront:
					SendMessage("playAnimByName","walk_ShootFront", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.run_ShootFront:
					SendMessage("playAnimByName","run_ShootFront", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.run_free1:
					SendMessage("playAnimByName","run_free", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.stand_ShootFront:
					SendMessage("playAnimByName","stand_ShootFront", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.crouch_ShootFront:
					SendMessage("playAnimByName","crouch_ShootFront", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.walk_ShootUp:
					SendMessage("playAnimByName","walk_ShootUp", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.run_ShootUp:
					SendMessage("playAnimByName","run_ShootUp", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.run_free3:
					SendMessage("playAnimByName","run_free", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.stand_ShootUp:
					SendMessage("playAnimByName","stand_ShootUp", SendMessageOptions.DontRequireReceiver);
					break;
				case FIGHTING.crouch_ShootUp:
					SendMessage("playAnimByName","crouch_ShootUp", SendMessageOptions.DontRequireReceiver);
					break;
		}
	}
	
	
	/// <summary>
	/// Clearing gReload after sending makes DoPlay map it again from gFighting next frame.
	/// </summary>
	void PlayReload(){
		switch(gReload){
				case RELOAD.run_reload:
					SendMessage("playAnimByName","run_reload", SendMessageOptions.DontRequireReceiver);
					break;
				case RELOAD.stand_reload:
					SendMessage("playAnimByName","stand_reload", SendMessageOptions.DontRequireReceiver);
					break;
				case RELOAD.crouch_reload:
					SendMessage("playAnimByName","crouch_reload", SendMessageOptions.DontRequireReceiver);
					break;
		}
		gReload=RELOAD.None;
	}
	void PlayDie(){
		switch(gDie){
				case DIE.die_crouch:
					SendMessage("playAnimByName","die_crouch", SendMessageOptions.DontRequireReceiver);
					break;
				case DIE.die_FrontDown:
					SendMessage("playAnimByName","die_FrontDown", SendMessageOptions.DontRequireReceiver);
					break;
				case DIE.die_BackDown:
					SendMessage("playAnimByName","die_BackDown", SendMessageOptions.DontRequireReceiver);
					break;
				case DIE.die_LeftDown:
					SendMessage("playAnimByName","die_LeftDown", SendMessageOptions.DontRequireReceiver);
					break;
				case DIE.die_RightDown:
					SendMessage("playAnimByName","die_RightDown", SendMessageOptions.DontRequireReceiver);
					break;
		}
		// Sent without DontRequireReceiver. GangsterSoundControllerS handles it with a death
		// sound.
		SendMessage("PlayerdDie");
	}
	
	/// <summary>
	/// Slerps toward the TowardTo object at rate 5 per second. It returns true while the yaw
	/// changed by more than 0.1 degrees this frame, that is, while still turning.
	/// </summary>
	bool TowardPlayer2(){
		if(towardPlayer==null){
			towardPlayer=GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		
		Quaternion targetRot =Quaternion.LookRotation(towardPlayer.position-transform.position,Vector3.up);
		
		Vector3 lastRot=transform.rotation.eulerAngles;
		
		transform.rotation=Quaternion.Slerp(transform.rotation,targetRot,Time.deltaTime*5);
		
		lastRot=lastRot-transform.rotation.eulerAngles;
		if(Mathf.Abs(lastRot.y)>0.1f){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Same turn at rate 10. True blocks shooting. While turning it returns true, except once every
	/// 0.8 seconds, when it returns false to let a shot through. Once facing the target it always
	/// returns false.
	/// </summary>
	bool TowardPlayer(){
		if(towardPlayer==null){
			towardPlayer=GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		Quaternion targetRot =Quaternion.LookRotation(towardPlayer.position-transform.position,Vector3.up);

		Vector3 lastRot=transform.rotation.eulerAngles;
		transform.rotation=Quaternion.Slerp(transform.rotation,targetRot,Time.deltaTime*10);
		lastRot=lastRot-transform.rotation.eulerAngles;
		if(Mathf.Abs(lastRot.y)>0.1f){
			if((Time.time-intervalShootingTime)>0.8f){
				intervalShootingTime=Time.time;
				return false;
			}else{
				return true;
			}
		}else{
			return false;
		}		
	}
	/// <summary>
	/// Horizontal distance only: (0,5,0) to (3,0,4) gives 5.
	/// </summary>
	float Distance2Pos(Vector3 pos1,Vector3 pos2){
		pos1.y=pos2.y=0;
		return Vector3.Distance(pos1,pos2);
	}
	/// <summary>
	/// A crouching player counts as seen with no raycast. Otherwise it casts a line from the
	/// shotgun muzzle, whichever gun is held. If the first thing hit is not tagged Player, the
	/// gunman moves to FindingPlayer and it returns false. If nothing is hit, it returns true.
	/// </summary>
	bool FindPlayer(){
		if(PlayUI.playUIScript.bCrouch){
			return true;
		}
		if(towardPlayer==null){
			towardPlayer=GameObject.FindGameObjectWithTag("TowardTo").transform;
		}
		Vector3 rayTo=towardPlayer.position;
		RaycastHit hitInfo;
		if(Physics.Linecast(shotGunShootPos.position, rayTo, out hitInfo)){
			
			if(hitInfo.collider.gameObject.tag!="Player"){
				
				
				gState=GangsterStateS.FindingPlayer;
				return false;
			}else{
				return true;
			}
		}
		return true;
	}
}
