// Stand-in for the Unity engine (Unity cannot run here): position, rotation and parent; children
// follow their parent.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Vector3 local;
		internal Quaternion localRotation=Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children=new List<Transform>();
		public Vector3 localPosition {
			get { return local; }
			set { local=value; }
		}
		public Vector3 position {
			get { return parentTransform==null ? local : parentTransform.position+parentTransform.rotation*local; }
			set { local=parentTransform==null ? value : Quaternion.Inverse(parentTransform.rotation)*(value-parentTransform.position); }
		}
		public Quaternion rotation {
			get { return parentTransform==null ? localRotation : parentTransform.rotation*localRotation; }
			set { localRotation=parentTransform==null ? value : Quaternion.Inverse(parentTransform.rotation)*value; }
		}
		// A new parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p=position;
				Quaternion r=rotation;
				if(parentTransform!=null){
					parentTransform.children.Remove(this);
				}
				parentTransform=value;
				if(value!=null){
					value.children.Add(this);
				}
				position=p;
				rotation=r;
			}
		}
	}
}
