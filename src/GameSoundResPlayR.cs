using UnityEngine;

/// <summary>
/// Holds the sound clips. The gunman's own come from here; the rest it plays itself as one-shots.
/// </summary>
public class GameSoundResPlayR : MonoBehaviour {
	public static GameSoundResPlayR gameSoundResPlayR;
	public AudioClip[] die;
	public AudioClip ak47Shoot;
	public AudioClip ak37Clipout;
	public AudioClip ak47Clipin;
	public AudioClip[] m4shoot;
	public AudioClip m4clipout;
	public AudioClip m4clipin;
	public AudioClip hit;
	public AudioClip nice;
	public AudioClip moneyTake;
	public AudioClip gDie;
	AudioSource audioSource;
	void Awake () {
		gameSoundResPlayR=this;
		GamePlayR.gameSoundResPlay=this;
		audioSource=gameObject.AddComponent<AudioSource>();
	}
	void PlayOneShot(AudioClip clip){
		if(GameR.bSound){
			audioSource.PlayOneShot(clip);
		}
	}
	public void PlayHit(){
		PlayOneShot(hit);
	}
	public void PlayNiceSound(){
		PlayOneShot(nice);
	}
	public void PlayMoneyTake(){
		PlayOneShot(moneyTake);
	}
	public void PlayGDie(){
		PlayOneShot(gDie);
	}
}
