// Stand-in for the Unity engine (Unity cannot run here): the host's part, which no script calls.
// It keeps the scene, steps frames, empties the scene and keeps prefabs out of it.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects=new List<GameObject>();
		internal static List<Invocation> invokes=new List<Invocation>();

		internal class Invocation {
			public MonoBehaviour behaviour;
			public string methodName;
			public float time;
			public Invocation(MonoBehaviour behaviour,string methodName,float time){
				this.behaviour=behaviour;
				this.methodName=methodName;
				this.time=time;
			}
		}

		/// <summary>
		/// One frame: the clock advances, each behaviour of an active object gets Start once and
		/// then Update, the agents walk, the audio clocks run, and due Invokes are called.
		/// </summary>
		public static void Step(float deltaTime){
			Time.deltaTime=deltaTime;
			Time.time+=deltaTime;
			foreach(GameObject go in objects.ToArray()){
				if(!go.activeInHierarchy){
					continue;
				}
				foreach(Component k in go.components.ToArray()){
					MonoBehaviour mb=k as MonoBehaviour;
					if(mb!=null && !mb.started){
						mb.started=true;
						Call(mb,"Start",null);
					}
					if(k){
						Call(k,"Update",null);
						k.Tick(deltaTime);
					}
				}
			}
			foreach(Invocation i in invokes.ToArray()){
				if(i.time<=Time.time){
					invokes.Remove(i);
					if(i.behaviour){
						Call(i.behaviour,i.methodName,null);
					}
				}
			}
		}

		// Destroys every object, as loading a new level does.
		public static void Clear(){
			foreach(GameObject go in objects.ToArray()){
				go.Leave(true);
			}
			invokes.Clear();
		}

		// Takes an object built in code out of the scene, to be copied in by Instantiate.
		public static void Prefab(GameObject go){
			go.Leave(false);
		}

		// Calls a MonoBehaviour's method by name, public or not; false where it has none.
		internal static bool Call(Component k,string methodName,object value){
			if(!(k is MonoBehaviour)){
				return false;
			}
			foreach(MethodInfo m in k.GetType().GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)){
				int count=m.GetParameters().Length;
				if(m.Name==methodName && count<=1){
					m.Invoke(k,BindingFlags.DoNotWrapExceptions,null,count==0 ? null : new object[]{value},null);
					return true;
				}
			}
			return false;
		}
	}
}
