using UnityEngine;
using Xunit;

// The tests share the game's statics.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// What the gunman does in the example's scene, with frames stepped by the engine stand-in.
/// </summary>
public class GangsterTests {
	// The example's scene on this level, stepped until the first wave has started.
	static GangsterS[] Round(int level,int seed){
		// Set here because WithTheSoundOffNothingIsHeard ends with the sound off, and a static
		// outlives the scene.
		GameR.bSound=true;
		GangsterManagerS.curSelectLevel=level;
		Random.seed=seed;
		Program.BuildScene();
		// Two frames are needed. In the first, GangsterManagerS.Start spawns the wave, but
		// Host.Step walks a copy of the object list taken beforehand. So the new gunmen get Start
		// and Update only in the second frame.
		Seconds(0.05f);
		return Live();
	}
	/// <summary>
	/// Gunmen come back in spawn order, which follows the order Program made the points in, so
	/// index 3 starts at (14,0,12). The line from there to the player at the origin crosses z 8
	/// near x 9.3, inside the wall's span from x 2 to 16.
	/// </summary>
	static GangsterS[] Live(){
		GameObject[] gos=GameObject.FindGameObjectsWithTag("Gangsters");
		GangsterS[] gs=new GangsterS[gos.Length];
		for(int i=0;i<gos.Length;i++){
			gs[i]=gos[i].GetComponent<GangsterS>();
		}
		return gs;
	}
	// At 30 frames a second.
	static void Seconds(float s){
		// Rounds to the nearest frame count: 0.05 s is 2 frames, 0.25 s is 8 and 1.2 s is 36.
		for(int i=0;i<(int)(s*30+0.5f);i++){
			Host.Step(1/30f);
		}
	}
	static int Count(GangsterStateS state){
		int n=0;
		foreach(GangsterS g in Live()){
			if(g.gState==state){
				n++;
			}
		}
		return n;
	}
	static void Kill(GangsterS g){
		// Headshots until he reaches Die, at most 20. At level 1 a headshot takes 0.24 of his
		// blood, so four leave 0.04 and the fifth ends the loop.
		for(int i=0;i<20 && g.gState!=GangsterStateS.Die;i++){
			g.ApplyDamage(true);
		}
	}
	// The first hit starts the crossfire; the gunman who then fights is returned.
	static GangsterS Fighter(int seed){
		// Returns null when no gunman is fighting two frames after the hit.
		Round(1,seed)[0].ApplyDamage(false);
		Seconds(0.05f);
		foreach(GangsterS g in Live()){
			if(g.gState==GangsterStateS.Fighting){
				return g;
			}
		}
		return null;
	}
	static AudioSource Audio(Component c){
		return c.GetComponent<AudioSource>();
	}

	[Fact]
	public void SpawnPutsAGunmanOnEachPointWithOneGunAndASkin(){
		GangsterS[] gs=Round(1,3);
		// Four points and a quota of 6 make a full wave of four.
		Assert.Equal(4,gs.Length);
		Assert.Equal(4,GangsterS.gangsterPoints.Length);
		Assert.Equal(3,GangsterS.hidePoints.Length);
		foreach(GangsterS g in gs){
			Assert.NotEqual(g.ak47Obj.activeSelf,g.shotGunObj.activeSelf);
			Assert.StartsWith("role",g.bfObj.renderer.material.mainTexture.name);
		}
	}

	[Fact]
	public void IdleGunmenWalkAtWalkingSpeedOrStandAndTopGunmenOnlyStand(){
		string[] anims={"","walk_free1","walk_free2","idle_stand_free1","idle_stand_free2"};
		GangsterS[] gs=Round(1,2);
		Vector3[] from=new Vector3[gs.Length];
		for(int i=0;i<gs.Length;i++){
			from[i]=gs[i].transform.position;
		}
		Seconds(0.5f);
		for(int i=0;i<gs.Length;i++){
			bool walking=gs[i].gIdle<=IDLE.Walk_Free2;
			Assert.True(gs[i].animation.IsPlaying(anims[(int)gs[i].gIdle]));
			// Walkers should cover about 0.9 in 0.5 s, that is 1.8 a second, checked to one
			// decimal; standers should stay put.
			Assert.Equal(walking ? 0.9f : 0,Vector3.Distance(from[i],gs[i].transform.position),1);
		}
		// Each pass sets bTop and clears gIdle so the next frames roll again, and every roll must
		// be a standing value.
		for(int roll=0;roll<5;roll++){
			foreach(GangsterS g in gs){
				g.bTop=true;
				g.gIdle=IDLE.None;
			}
			Seconds(0.05f);
			foreach(GangsterS g in gs){
				Assert.True(g.gIdle>=IDLE.Idle_Stand1);
			}
		}
	}

	[Fact]
	public void TheFirstHitStartsACrossfireAndTheOthersHideThenWaitReady(){
		GangsterS[] gs=Round(1,1);
		// The fourth gunman is hit, yet the first is expected to take the fighting slot while the
		// other two hide.
		gs[3].ApplyDamage(false);
		Assert.Equal(CrossFireState.CrossFire,GangsterS.crossFireState);
		Seconds(0.05f);
		Assert.Equal(GangsterStateS.Fighting,gs[0].gState);
		Assert.Equal(GangsterStateS.Hide,gs[1].gState);
		Assert.Equal(GangsterStateS.Hide,gs[2].gState);
		Seconds(10);
		Assert.Equal(GangsterStateS.ReadyFight,gs[1].gState);
		Assert.Equal(GangsterStateS.ReadyFight,gs[2].gState);
	}

	[Fact]
	public void AFighterShootsThePlayerFromItsGunsMuzzle(){
		GangsterS g=Fighter(1);
		Seconds(6);
		Assert.True(PlayerRManager.player.blood<100);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("lineEf"));
		Transform muzzle=g.ak47Obj.activeSelf ? g.ak47ShootPos : g.shotGunShootPos;
		// The fire effect must sit at the muzzle of whichever gun is active, to two decimals.
		Assert.Equal(0,Vector3.Distance(muzzle.position,g.fireEffect.transform.position),2);
	}

	[Fact]
	public void AnEmptyClipReloadsWithTheGunsSoundsAndReloadCompleteRefillsIt(){
		GangsterS g=Fighter(1);
		// Waits up to 60 s of game time, in steps of 0.1 s, for the clip to run dry.
		for(int i=0;i<600 && g.gState!=GangsterStateS.Reload;i++){
			Seconds(0.1f);
		}
		Assert.Equal(GangsterStateS.Reload,g.gState);
		Seconds(0.4f);
		GameSoundResPlayR sounds=GamePlayR.gameSoundResPlay;
		Assert.Equal(g.ak47Obj.activeSelf ? sounds.ak37Clipout : sounds.m4clipout,Audio(g).clip);
		g.SendMessage("ReloadComplete");
		Assert.Equal(GangsterStateS.Fighting,g.gState);
		Seconds(3);
		Assert.NotEqual(GangsterStateS.Reload,g.gState);
	}

	[Fact]
	public void AWallSendsTheGunmanSearchingUntilHeSeesThePlayer(){
		GangsterS g=Round(1,1)[3];
		// Forced into Fighting behind the wall, he should start searching within 1.2 s and see the
		// player again within 30 s.
		g.gState=GangsterStateS.Fighting;
		Seconds(1.2f);
		Assert.Equal(GangsterStateS.FindingPlayer,g.gState);
		for(int i=0;i<300 && g.gState==GangsterStateS.FindingPlayer;i++){
			Seconds(0.1f);
		}
		Assert.Equal(GangsterStateS.Fighting,g.gState);
	}

	[Fact]
	public void AHitCostsPowerTimesDefenseAndShowsTheEnemysBlood(){
		Round(2,1)[0].ApplyDamage(false);
		// 0.88 is 1 less 0.12, the share of blood a body hit of attack power 12 takes at level 2,
		// compared to four decimals.
		Assert.Equal(0.88f,QDT.qdt.enemyBlood,4);
		Assert.Contains(GamePlayR.gameSoundResPlay.hit,Audio(GamePlayR.gameSoundResPlay).oneShotsPlayed);
	}

	[Fact]
	public void ADeathPaysTalliesAndPlaysTheDyingSounds(){
		GangsterS g=Round(1,1)[0];
		Kill(g);
		Seconds(0.05f);
		GameSoundResPlayR sounds=GamePlayR.gameSoundResPlay;
		// Only one headshot is counted, though every hit Kill made was to the head.
		Assert.Equal(1,GangsterManagerS.headshots);
		Assert.Equal(1,GangsterManagerS.gCountKilled_DefaultMode);
		Assert.True(QDT.qdt.bHeadShot);
		// 25 matches NumericalZombieModeManager.rewardCoins for five hits. The player, the round
		// total and the HUD must all show it.
		Assert.Equal(25,PlayerRManager.player.coins);
		Assert.Equal(25,GameManagerR.rewardCoins);
		Assert.Equal(25,QDT.qdt.coins);
		Assert.Equal("GangstersDeath",g.gameObject.tag);
		Assert.Null(g.GetComponent<NavMeshAgent>());
		// GetRange(4,3) skips the four one-shots played before the death and expects these three,
		// in this order.
		Assert.Equal(new AudioClip[]{sounds.nice,sounds.moneyTake,sounds.gDie},Audio(sounds).oneShotsPlayed.GetRange(4,3));
		Assert.Contains(Audio(g).clip,sounds.die);
		Assert.True(Audio(g).isPlaying);
	}

	[Fact]
	public void ANewRoundClearsTheRoundsStatics(){
		Kill(Round(1,1)[0]);
		GangsterS[] gs=Round(1,1);
		Assert.Equal(CrossFireState.None,GangsterS.crossFireState);
		Assert.Equal(0,GangsterManagerS.gCountKilled_DefaultMode);
		Assert.Equal(0,GangsterManagerS.headshots);
		// Object's bool conversion is false for a destroyed object, so points kept from the
		// cleared scene would fail here.
		Assert.True(GangsterS.gangsterPoints[0]);
		gs[3].ApplyDamage(false);
		Seconds(0.05f);
		// The fresh round must hand the slot to gs[0] again, as if no gunman of the last round
		// were still holding it.
		Assert.Equal(GangsterStateS.Fighting,gs[0].gState);
	}

	[Fact]
	public void TheAK47ClipSoundIsFollowedByTheClipIn1point7sLater(){
		GangsterS g=Round(1,1)[0];
		GameSoundResPlayR sounds=GamePlayR.gameSoundResPlay;
		g.SendMessage("AK47ClipSound");
		Assert.Equal(sounds.ak37Clipout,Audio(g).clip);
		// 1.6 s is 48 frames, before the clip-in that is due 1.7 s after the message; 6 more
		// frames reach 1.8 s and pass it.
		Seconds(1.6f);
		Assert.Equal(sounds.ak37Clipout,Audio(g).clip);
		Seconds(0.2f);
		Assert.Equal(sounds.ak47Clipin,Audio(g).clip);
		Assert.True(Audio(g).isPlaying);
	}

	[Fact]
	public void OutsideGameplayOnlyTheAnimationIsRefreshedEvery0point2s(){
		GangsterS[] gs=Round(1,1);
		GameR.gameState=GameState.GameOver;
		GangsterS.crossFireState=CrossFireState.CrossFire;
		gs[0].gIdle=IDLE.None;
		// Three frames are too few for a refresh and nine are enough. The crossfire set above must
		// not pull any gunman out of Idle while the game is over.
		Seconds(0.1f);
		Assert.Equal(IDLE.None,gs[0].gIdle);
		Seconds(0.2f);
		Assert.NotEqual(IDLE.None,gs[0].gIdle);
		Seconds(1);
		Assert.Equal(4,Count(GangsterStateS.Idle));
	}

	[Fact]
	public void AHeadshotDoublesTheDamageAndDefenseKeepsItsFloor(){
		Round(1,1)[0].ApplyDamage(true);
		// A level 1 headshot costs 0.24, twice a body hit's 0.12. At level 100 a body hit must
		// cost between 0.2 and 1.1 times 0.12, that is 0.024 to 0.132.
		Assert.Equal(0.76f,QDT.qdt.enemyBlood,4);
		foreach(GangsterS g in Round(100,1)){
			g.ApplyDamage(false);
			Assert.InRange(QDT.qdt.enemyBlood,1-0.12f*1.1f,1-0.12f*0.2f);
		}
	}

	[Fact]
	public void ADeathFreesTheFightingSlotThatAHitOrSearchingFighterHolds(){
		GangsterS[] gs=Round(1,1);
		GangsterS.crossFireState=CrossFireState.CrossFire;
		// The crossfire is set by hand with no hit. After 10 s one gunman fights and three wait
		// ready, and a death must pass the slot on.
		Seconds(10);
		Assert.Equal(1,Count(GangsterStateS.Fighting));
		Assert.Equal(3,Count(GangsterStateS.ReadyFight));
		Kill(gs[0]);
		Seconds(0.05f);
		Assert.Equal(1,Count(GangsterStateS.Fighting));
		// The hit gunman fights behind the wall, so the others hide, and he dies searching;
		// one of them then takes his slot.
		gs=Round(1,3);
		gs[3].ApplyDamage(false);
		Seconds(2);
		Assert.Equal(GangsterStateS.FindingPlayer,gs[3].gState);
		Assert.Equal(3,Count(GangsterStateS.Hide));
		// Killed is called directly, again and again, until he reaches Die.
		while(gs[3].gState!=GangsterStateS.Die){
			gs[3].Killed(true);
		}
		Seconds(10);
		// Only two of the three hiders wait ready, so the third has taken the dead gunman's slot.
		Assert.Equal(2,Count(GangsterStateS.ReadyFight));
		// A top gunman who loses sight waits ready without his slot, and takes it back.
		gs=Round(1,3);
		gs[3].bTop=true;
		gs[3].ApplyDamage(false);
		Seconds(10);
		Assert.NotEqual(GangsterStateS.ReadyFight,gs[3].gState);
	}

	[Fact]
	public void ADeadGunmanIgnoresHitsAndReloads(){
		GangsterS g=Round(1,1)[0];
		Kill(g);
		g.ApplyDamage(true);
		g.SendMessage("ReloadComplete");
		Assert.Equal(GangsterStateS.Die,g.gState);
		Assert.Equal(1,GangsterManagerS.gCountKilled_DefaultMode);
		// Still one kill and 25 coins, so the hit and the reload after death changed nothing.
		Assert.Equal(25,PlayerRManager.player.coins);
	}

	[Fact]
	public void NoShotWhileThePlayerHidesAndOneAtOnceWhenHeShows(){
		Fighter(1);
		PlayUI.playUIScript.bHide=true;
		Seconds(5);
		// Only copies of the tracer carry the lineEf tag in the scene, since its prefab was taken
		// out. None found means no shot, and one is expected within two frames of the player
		// showing.
		Assert.Empty(GameObject.FindGameObjectsWithTag("lineEf"));
		PlayUI.playUIScript.bHide=false;
		Seconds(0.05f);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("lineEf"));
	}

	[Fact]
	public void ACrouchingPlayerIsSeenThroughTheWall(){
		GangsterS g=Round(1,1)[3];
		PlayUI.playUIScript.bCrouch=true;
		g.gState=GangsterStateS.Fighting;
		Seconds(3);
		// Unlike the wall test, a crouching player keeps him in Fighting for the whole 3 s.
		Assert.Equal(GangsterStateS.Fighting,g.gState);
	}

	[Fact]
	public void TheLevelIsWonOnlyAtTheQuotaElseAWaveOfTheMissingKillsComes(){
		foreach(GangsterS g in Round(1,1)){
			Kill(g);
		}
		Assert.Equal(GameState.Gameing,GameR.gameState);
		Seconds(0.05f);
		// Four kills of a quota of 6 leave 2 missing, so makeGangstersWaveDefaultMode puts gunmen
		// on only 2 of the 4 points.
		Assert.Equal(2,Live().Length);
		foreach(GangsterS g in Live()){
			Kill(g);
		}
		Assert.Equal(GameState.GameOver,GameR.gameState);
		// The sixth kill ends the round as won and shows game-over screen 0.
		Assert.True(GameR.gameManager.bWin);
		Assert.Equal(0,OverUI.overUIScript.shownOver);
	}

	[Fact]
	public void WithTheSoundOffNothingIsHeard(){
		GangsterS[] gs=Round(1,1);
		GameR.bSound=false;
		Kill(gs[0]);
		string[] sounds={"AK47ShootSound","GunShootSound","AK47ClipSound","GunClipSound","AK47ClipInSound","GunClipOutSound","GunClipInSound"};
		foreach(string sound in sounds){
			gs[1].SendMessage(sound);
		}
		GameR.bSound=true;
		// The sound is on only for these two messages. gs[3]'s AK-47 clip-out is set at once,
		// while gs[2]'s M4 sounds fall due after the sound is off again, so it keeps no clip.
		gs[2].SendMessage("GunClipSound");
		gs[3].SendMessage("AK47ClipSound");
		GameR.bSound=false;
		Seconds(2);
		Assert.Empty(Audio(GamePlayR.gameSoundResPlay).oneShotsPlayed);
		Assert.Null(Audio(gs[0]).clip);
		Assert.Null(Audio(gs[1]).clip);
		Assert.Null(Audio(gs[2]).clip);
		Assert.Equal(GamePlayR.gameSoundResPlay.ak37Clipout,Audio(gs[3]).clip);
	}

	[Fact]
	public void TheM4ClipSoundsComeAfter0point3And0point2s(){
		GangsterS g=Round(1,1)[0];
		GameSoundResPlayR sounds=GamePlayR.gameSoundResPlay;
		g.SendMessage("GunClipSound");
		Seconds(0.25f);
		// 8 frames are 0.267 s, short of 0.3. Three more reach 0.367 and the clip-out; 0.467 is
		// short of 0.5, and 0.567 brings the clip-in.
		Assert.Null(Audio(g).clip);
		Seconds(0.1f);
		Assert.Equal(sounds.m4clipout,Audio(g).clip);
		Seconds(0.1f);
		Assert.Equal(sounds.m4clipout,Audio(g).clip);
		Seconds(0.1f);
		Assert.Equal(sounds.m4clipin,Audio(g).clip);
	}

	[Fact]
	public void AShotSoundRestartsOnlyAfter0point11sAndAGunmanKeepsHisM4Clip(){
		GangsterS g=Round(1,1)[0];
		g.SendMessage("AK47ShootSound");
		Seconds(0.1f);
		g.SendMessage("AK47ShootSound");
		// Three frames give time 0.1, under 0.11, so the second message does not restart the clip.
		// Two more frames make 0.167, and the third message restarts it at 0.
		Assert.Equal(0.1f,Audio(g).time,4);
		Seconds(0.05f);
		g.SendMessage("AK47ShootSound");
		Assert.Equal(0,Audio(g).time);
		AudioClip first=null;
		// Ten GunShootSound messages, 0.2 s apart, must all play the clip that was picked first.
		for(int i=0;i<10;i++){
			Seconds(0.2f);
			g.SendMessage("GunShootSound");
			if(first==null){
				first=Audio(g).clip;
			}
			Assert.Equal(first,Audio(g).clip);
		}
	}
}
