// Stand-in for the Unity engine (Unity cannot run here): objects, game objects, components,
// messages by name, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute {
	}

	public class Object {
		public string name;
		internal bool destroyed;
		// A destroyed object reads as null.
		public static implicit operator bool(Object o){
			return !ReferenceEquals(o,null) && !o.destroyed;
		}
		public static bool operator ==(Object a,Object b){
			if(!a || !b){
				return !a && !b;
			}
			return ReferenceEquals(a,b);
		}
		public static bool operator !=(Object a,Object b){
			return !(a==b);
		}
		/// <summary>
		/// Copies the whole hierarchy of the original with its components into the scene at that
		/// place; references inside the hierarchy point at the copies. Returns the copy of what was passed.
		/// </summary>
		public static Object Instantiate(Object original,Vector3 position,Quaternion rotation){
			GameObject go=original as GameObject;
			if(go==null){
				go=((Component)original).gameObject;
			}
			Dictionary<object,object> copies=new Dictionary<object,object>();
			// The copy keeps the original's name, while Unity adds (Clone) to the name of the
			// object Instantiate returns.
			GameObject copy=go.Copy(null,copies);
			copy.transform.position=position;
			copy.transform.rotation=rotation;
			foreach(object c in copies.Values){
				for(Type t=c.GetType();t!=typeof(Component) && t!=typeof(GameObject);t=t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)){
						object v=f.GetValue(c);
						if(v!=null && copies.ContainsKey(v)){
							f.SetValue(c,copies[v]);
						}
					}
				}
			}
			foreach(object c in copies.Values){
				if(c is MonoBehaviour){
					Host.Call((Component)c,"Awake",null);
				}
			}
			return (Object)copies[original];
		}
		/// <summary>
		/// Removes a component from its object, or an object with its children from the scene.
		/// </summary>
		public static void Destroy(Object o){
			// Destruction happens at once here. Unity waits until after the current Update loop,
			// so there the object still reads as non-null until then.
			Component k=o as Component;
			if(k!=null){
				k.gameObject.components.Remove(k);
				k.destroyed=true;
			}else{
				((GameObject)o).Leave(true);
			}
		}
		internal Object Clone(){
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object {
		public string tag="Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components=new List<Component>();
		public GameObject(string name){
			this.name=name;
			activeSelf=true;
			transform=new Transform();
			transform.gameObject=this;
			components.Add(transform);
			Host.objects.Add(this);
		}
		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}
		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActiveRecursively(bool state){
			activeSelf=state;
			foreach(Transform t in transform.children){
				t.gameObject.SetActiveRecursively(state);
			}
		}
		public T GetComponent<T>() where T : Component {
			foreach(Component k in components){
				if(k is T){
					return (T)k;
				}
			}
			return null;
		}
		public Component AddComponent(string className){
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies()){
				Type t=a.GetType(className);
				if(t==null){
					t=a.GetType("UnityEngine."+className);
				}
				if(t!=null){
					return AddComponent(t);
				}
			}
			return null;
		}
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		Component AddComponent(Type type){
			Component k=(Component)Activator.CreateInstance(type);
			k.gameObject=this;
			components.Add(k);
			// Awake runs here even when the object is inactive, while Unity holds it back until
			// the object becomes active; Instantiate does the same.
			Host.Call(k,"Awake",null);
			return k;
		}
		public void SendMessage(string methodName){
			SendMessage(methodName,null,SendMessageOptions.RequireReceiver);
		}
		public void SendMessage(string methodName,object value){
			SendMessage(methodName,value,SendMessageOptions.RequireReceiver);
		}
		/// <summary>
		/// Calls the method, public or not, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName,object value,SendMessageOptions options){
			bool received=false;
			foreach(Component k in components.ToArray()){
				if(Host.Call(k,methodName,value)){
					received=true;
				}
			}
			if(!received && options==SendMessageOptions.RequireReceiver){
				Debug.LogError("SendMessage "+methodName+" has no receiver!");
			}
		}
		/// <summary>
		/// A tag that is not defined just finds nothing here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag){
			List<GameObject> found=new List<GameObject>();
			foreach(GameObject go in Host.objects){
				if(go.tag==tag && go.activeInHierarchy){
					found.Add(go);
				}
			}
			return found.ToArray();
		}
		public static GameObject FindGameObjectWithTag(string tag){
			GameObject[] found=FindGameObjectsWithTag(tag);
			return found.Length>0 ? found[0] : null;
		}
		internal GameObject Copy(Transform parent,Dictionary<object,object> copies){
			GameObject c=new GameObject(name);
			c.tag=tag;
			c.activeSelf=activeSelf;
			copies[this]=c;
			copies[transform]=c.transform;
			c.transform.parent=parent;
			c.transform.localPosition=transform.localPosition;
			c.transform.localRotation=transform.localRotation;
			foreach(Component k in components){
				if(k!=transform){
					Component n=(Component)k.Clone();
					n.gameObject=c;
					if(n is MonoBehaviour){
						((MonoBehaviour)n).started=false;
					}
					c.components.Add(n);
					copies[k]=n;
				}
			}
			foreach(Transform t in transform.children){
				t.gameObject.Copy(c.transform,copies);
			}
			return c;
		}
		// Takes this object and its children out of the scene, destroyed or kept as a prefab.
		internal void Leave(bool destroy){
			Host.objects.Remove(this);
			destroyed=destroy;
			foreach(Component k in components){
				k.destroyed=destroy;
			}
			foreach(Transform t in transform.children){
				t.gameObject.Leave(destroy);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform {
			get { return gameObject.transform; }
		}
		public Animation animation {
			get { return GetComponent<Animation>(); }
		}
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		public void SendMessage(string methodName){
			gameObject.SendMessage(methodName);
		}
		public void SendMessage(string methodName,object value,SendMessageOptions options){
			gameObject.SendMessage(methodName,value,options);
		}
		// The engine's own work for this component in one frame.
		internal virtual void Tick(float deltaTime){
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke(string methodName,float time){
			Host.invokes.Add(new Host.Invocation(this,methodName,Time.time+time));
		}
	}
}
