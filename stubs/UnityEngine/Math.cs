// Stand-in for the Unity engine (Unity cannot run here): vectors, rotations, random numbers,
// the clock and the log.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x,y,z;
		public Vector3(float x,float y,float z){
			this.x=x;
			this.y=y;
			this.z=z;
		}
		public static Vector3 up {
			get { return new Vector3(0,1,0); }
		}
		public float this[int index] {
			// Any index other than 0 or 1 gives z here, while Unity throws for an index outside 0
			// to 2.
			get { return index==0 ? x : (index==1 ? y : z); }
		}
		public float magnitude {
			get { return (float)Math.Sqrt(x*x+y*y+z*z); }
		}
		public static Vector3 operator +(Vector3 a,Vector3 b){
			return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);
		}
		public static Vector3 operator -(Vector3 a,Vector3 b){
			return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);
		}
		public static Vector3 operator -(Vector3 a){
			return new Vector3(-a.x,-a.y,-a.z);
		}
		public static Vector3 operator *(Vector3 a,float d){
			return new Vector3(a.x*d,a.y*d,a.z*d);
		}
		public static float Distance(Vector3 a,Vector3 b){
			return (a-b).magnitude;
		}
	}

	public struct Quaternion {
		public float x,y,z,w;
		public Quaternion(float x,float y,float z,float w){
			this.x=x;
			this.y=y;
			this.z=z;
			this.w=w;
		}
		public static Quaternion identity {
			get { return new Quaternion(0,0,0,1); }
		}
		public static Quaternion operator *(Quaternion a,Quaternion b){
			return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}
		public static Vector3 operator *(Quaternion q,Vector3 v){
			Quaternion r=q*new Quaternion(v.x,v.y,v.z,0)*Inverse(q);
			return new Vector3(r.x,r.y,r.z);
		}
		public static Quaternion Inverse(Quaternion q){
			return new Quaternion(-q.x,-q.y,-q.z,q.w);
		}
		public static Quaternion LookRotation(Vector3 forward){
			return LookRotation(forward,Vector3.up);
		}
		// Yaw, then pitch, with no roll: the callers look along the world's up.
		public static Quaternion LookRotation(Vector3 forward,Vector3 upwards){
			if(forward.magnitude==0){
				return identity;
			}
			// The upwards argument is never read here, while Unity's LookRotation uses it.
			double yaw=Math.Atan2(forward.x,forward.z)/2;
			double pitch=-Math.Asin(forward.y/forward.magnitude)/2;
			return new Quaternion(0,(float)Math.Sin(yaw),0,(float)Math.Cos(yaw))*new Quaternion((float)Math.Sin(pitch),0,0,(float)Math.Cos(pitch));
		}
		public static Quaternion Slerp(Quaternion a,Quaternion b,float t){
			t=Math.Clamp(t,0f,1f);
			double dot=a.x*b.x+a.y*b.y+a.z*b.z+a.w*b.w;
			double sign=dot<0 ? -1 : 1;
			double angle=Math.Acos(Math.Min(1,Math.Abs(dot)));
			double wa=1-t;
			double wb=t;
			if(angle>0.001){
				wa=Math.Sin((1-t)*angle)/Math.Sin(angle);
				wb=Math.Sin(t*angle)/Math.Sin(angle);
			}
			wb*=sign;
			Quaternion q=new Quaternion((float)(wa*a.x+wb*b.x),(float)(wa*a.y+wb*b.y),(float)(wa*a.z+wb*b.z),(float)(wa*a.w+wb*b.w));
			float n=(float)Math.Sqrt(q.x*q.x+q.y*q.y+q.z*q.z+q.w*q.w);
			return new Quaternion(q.x/n,q.y/n,q.z/n,q.w/n);
		}
		// In degrees from 0 to 360, for a rotation about z, then x, then y.
		public Vector3 eulerAngles {
			get {
				double ex=Math.Asin(Math.Clamp(2*(w*x-y*z),-1f,1f));
				double ey=Math.Atan2(2*(x*z+w*y),1-2*(x*x+y*y));
				double ez=Math.Atan2(2*(x*y+w*z),1-2*(x*x+z*z));
				return new Vector3(Degrees(ex),Degrees(ey),Degrees(ez));
			}
		}
		static float Degrees(double radians){
			double d=radians*180/Math.PI;
			return (float)(d<0 ? d+360 : d);
		}
	}

	public static class Mathf {
		public static float Abs(float f){
			return Math.Abs(f);
		}
	}

	public static class Random {
		static System.Random generator=new System.Random();
		public static int seed {
			set { generator=new System.Random(value); }
		}
		public static float value {
			// Never 1 here, since NextDouble stays below 1, while Unity's value can reach 1; the
			// same holds for the float Range's upper bound.
			get { return (float)generator.NextDouble(); }
		}
		// The upper bound is excluded.
		public static int Range(int min,int max){
			return min<max ? generator.Next(min,max) : min;
		}
		public static float Range(float min,float max){
			return min+(max-min)*value;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
		public static void LogError(object message){
			Console.Error.WriteLine(message);
		}
	}
}
