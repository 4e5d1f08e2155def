// Stand-in for the Unity engine (Unity cannot run here): the built-in components, textures from
// the Resources folder and line casts against box colliders. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name,float length){
			this.name=name;
			this.length=length;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake=true;
		public float volume=1;
		public AudioRolloffMode rolloffMode;
		public float time;
		public bool isPlaying { get; private set; }
		// The host's view of the clips PlayOneShot has played.
		public List<AudioClip> oneShotsPlayed=new List<AudioClip>();
		public void Play(){
			time=0;
			isPlaying=clip!=null;
		}
		public void PlayOneShot(AudioClip clip){
			oneShotsPlayed.Add(clip);
		}
		internal override void Tick(float deltaTime){
			if(isPlaying){
				time+=deltaTime;
				if(time>=clip.length){
					time=0;
					isPlaying=loop;
				}
			}
		}
	}

	public class Animation : Component {
		string playing;
		public void CrossFade(string animation){
			playing=animation;
		}
		public bool IsPlaying(string name){
			return playing==name;
		}
	}

	// Walks its object straight toward the destination, with no path finding.
	public class NavMeshAgent : Component {
		public float speed=3.5f;
		bool stopped=true;
		Vector3 target;
		public Vector3 destination {
			get { return target; }
		}
		public bool SetDestination(Vector3 target){
			this.target=target;
			stopped=false;
			return true;
		}
		public void Stop(){
			stopped=true;
		}
		internal override void Tick(float deltaTime){
			Vector3 way=target-transform.position;
			float step=speed*deltaTime;
			if(!stopped && way.magnitude>0){
				transform.position+=way.magnitude<=step ? way : way*(step/way.magnitude);
			}
		}
	}

	public class CharacterController : Component {
	}

	public class ParticleSystem : Component {
		public void Play(){
		}
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		Material own;
		public Material material {
			get {
				if(own==null){
					own=new Material();
				}
				return own;
			}
		}
	}

	public static class Resources {
		// A texture named after a file in the Resources folder beside the program.
		public static Object Load(string path){
			string folder=Path.Combine(AppContext.BaseDirectory,"Resources");
			if(Directory.Exists(folder)){
				foreach(string file in Directory.GetFiles(folder)){
					if(Path.GetFileNameWithoutExtension(file)==path){
						Texture t=new Texture();
						t.name=path;
						return t;
					}
				}
			}
			return null;
		}
	}

	public class Collider : Component {
	}

	// Axis-aligned.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size=new Vector3(1,1,1);
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest box the segment enters; a box the segment starts inside is not hit.
		public static bool Linecast(Vector3 start,Vector3 end,out RaycastHit hitInfo){
			hitInfo=new RaycastHit();
			float nearest=2;
			foreach(GameObject go in Host.objects){
				BoxCollider box=go.GetComponent<BoxCollider>();
				if(box!=null && go.activeInHierarchy){
					float t=Enter(box,start,end);
					if(t<nearest){
						nearest=t;
						hitInfo.collider=box;
					}
				}
			}
			return nearest<=1;
		}
		// Where the segment enters the box, as a part of its length; 2 where it does not.
		static float Enter(BoxCollider box,Vector3 start,Vector3 end){
			Vector3 c=box.transform.position+box.center;
			Vector3 d=end-start;
			float enter=0;
			float leave=1;
			for(int i=0;i<3;i++){
				if(d[i]==0){
					if(Math.Abs(start[i]-c[i])>box.size[i]/2){
						return 2;
					}
				}else{
					float low=(c[i]-box.size[i]/2-start[i])/d[i];
					float high=(c[i]+box.size[i]/2-start[i])/d[i];
					enter=Math.Max(enter,Math.Min(low,high));
					leave=Math.Min(leave,Math.Max(low,high));
				}
			}
			return (enter>0 && enter<=leave) ? enter : 2;
		}
	}
}
