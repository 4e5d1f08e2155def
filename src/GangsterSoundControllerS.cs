/*
 * Plays one gunman's sounds. Each public method is a SendMessage target from GangsterS, and each
 * returns at once while GameR.bSound is false. Reload sounds are chained one after another with
 * Invoke delays.
 */
using UnityEngine;

public class GangsterSoundControllerS : MonoBehaviour {
	AudioSource audio;
	int index=0;
	void Start () {
		// One source serves every clip, so each Play cuts off the clip before it.
		audio=(AudioSource)gameObject.AddComponent("AudioSource");
		audio.loop=false;
		audio.playOnAwake=false;
		audio.volume=1;
		audio.rolloffMode=AudioRolloffMode.Linear;
	}
	float steptime=0;
	int st=1;
	void Update () {
	}
	public void PlayerdDie(){
		if(GameR.bSound==false) 
			return;
		int i=Random.Range(0,GamePlayR.gameSoundResPlay.die.Length);
		audio.clip=GamePlayR.gameSoundResPlay.die[i];
		audio.Play();
	}
	public void AK47ShootSound(){
		if(GameR.bSound==false) 
			return;
		// Restarts only when silent or more than 0.11 seconds into the clip, so rapid calls don't
		// restart it every frame.
		if((audio.isPlaying==false || audio.time>0.11)){
			audio.clip=GamePlayR.gameSoundResPlay.ak47Shoot;
			audio.Play();
		}
	}
	public void AK47ClipSound(){
		if(GameR.bSound==false) 
			return;
		//AK47 clip out
		audio.clip=GamePlayR.gameSoundResPlay.ak37Clipout;
		audio.Play();
		// The clip-in sound follows 1.7 seconds later.
		Invoke("AK47ClipInSound",1.7f);
	}

	public void AK47ClipInSound(){
		if(GameR.bSound==false) 
			return;
       
		audio.clip=GamePlayR.gameSoundResPlay.ak47Clipin;
		audio.Play();
	}
	
	
	public void AK47BoltpullSound(){
		if(GameR.bSound==false) 
			return;
	}
	
	
	/// <summary>
	/// Picked on the first shot and then kept, so each gunman keeps one shot sound.
	/// </summary>
	int m4Index=-1;
	public void GunShootSound(){
		if(GameR.bSound==false) 
			return;
        if ((audio.isPlaying == false || audio.time > 0.11))
        {
	        if(m4Index==-1){
				m4Index=Random.Range(0, GamePlayR.gameSoundResPlay.m4shoot.Length);
			}
			audio.clip=GamePlayR.gameSoundResPlay.m4shoot[m4Index];
			audio.Play();
		}
	}
	public void GunClipSound(){
		if(GameR.bSound==false) 
			return;
		// Chain: clip out after 0.3 seconds, clip in 0.2 seconds later, then the bolt pull 0.8
		// seconds after that.
		Invoke("GunClipOutSound",0.3f);
	}
	public void GunClipOutSound(){
		if(GameR.bSound==false) 
			return;
        audio.clip=GamePlayR.gameSoundResPlay.m4clipout;
        audio.Play();
		Invoke("GunClipInSound",0.2f);
	}
	public void GunClipInSound(){
		if(GameR.bSound == false)
			return;
        audio.clip=GamePlayR.gameSoundResPlay.m4clipin;
        audio.Play();
		Invoke("GunBoltpullSound",0.8f);
	}
	
	public void GunBoltpullSound(){
		if(GameR.bSound==false) 
			return;
	}
	
	
}
