// Stand-in for Unity: the components, assets and small engine services that the game's code calls. Nothing is rendered,
// played or animated: the Animator keeps its parameters and the state that the host plays, and no state machine runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Component {
		Dictionary<string, float> parameters = new Dictionary<string, float>();
		AnimatorStateInfo state = new AnimatorStateInfo { length = 1 };

		/// <summary>
		/// In this stub all parameter kinds share one float table, so SetBool and GetFloat on the
		/// same name see each other's values. Unity keeps a type for each parameter.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out float v) ? v : 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }

		/// <summary>
		/// This only records the state: its time stays where it was set and its length stays 1.
		/// Unity advances the state every frame, using its clip.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) {
			state = new AnimatorStateInfo { fullPathHash = StringToHash("Base Layer." + stateName), normalizedTime = normalizedTime, length = 1 };
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }

		public static int StringToHash(string name) {
			int h = 17;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash;
		public float normalizedTime;
		public float length;
	}

	[System.Serializable]
	public class AnimationCurve {
		Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Linear between the keys, held past the ends.
		public float Evaluate(float time) {
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time) return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
			}
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class NavMeshAgent : Component {
		public Vector3 destination;
		public bool isStopped;
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}

	/// <summary>
	/// Velocity is a plain field here and never moves the object, whereas Unity's physics
	/// integrates it.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = clip != null; }
	}

	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class Camera : Component {
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); } }
	}

	public static class Input {
		// No keyboard here.
		public static float GetAxis(string axisName) { return 0; }
	}

	public static class Resources {
		// The prefab of that name that the host made.
		public static Object Load(string path) { return GameObject.scene.FirstOrDefault(g => g.name == path); }
	}

	public class SerializeField : System.Attribute { }
	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute(string header) { }
	}
}
