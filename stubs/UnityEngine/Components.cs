// Plain stand-in for the engine's built-in components: no renderer or sound device behind them.
// What the scripts read back (animation state, the clip played, materials) is kept for real.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 1f;

		// The Camera on the active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera != null)
						return go.camera;
				}
				return null;
			}
		}

		/// <summary>
		/// The position is ignored in this stub: the ray always starts at the camera and points
		/// along its forward axis. Unity casts it through the given screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, transform.forward);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		Material mat;

		public bool enabled { get; set; } = true;

		public Material material {
			get {
				if (mat == null)
					mat = new Material();
				return mat;
			}
			set { mat = value; }
		}

		/// <summary>
		/// In this stub this is the same object as material. In Unity, sharedMaterial is the asset
		/// shared by every renderer that uses it, and material is a copy for one renderer.
		/// </summary>
		public Material sharedMaterial {
			get { return material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
		public float time;
	}

	public class LineRenderer : Renderer {
		Vector3[] points = new Vector3[0];

		public void SetWidth(float start, float end) {
		}

		public void SetColors(Color start, Color end) {
		}

		public void SetVertexCount(int count) {
			Array.Resize(ref points, count);
		}

		public void SetPosition(int index, Vector3 position) {
			points[index] = position;
		}

		public Vector3 GetPosition(int index) {
			return points[index];
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	// Playing logs the clip's name.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play() {
			Debug.Log("Sound: " + (clip == null ? "none" : clip.name));
		}
	}

	public class AnimationClip : Object {
		public float length = 1f;
	}

	// A clip plays for its length in scaled time (1 s unless the scene adds it with another).
	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip current;
		float endTime = -1f;

		public AnimationClip clip { get { return current; } }

		public void AddClip(AnimationClip c, string newName) {
			clips[newName] = c;
		}

		public bool Play(string animation) {
			AnimationClip c;
			// An unknown name here makes a new 1 s clip and returns true, whereas Unity plays
			// nothing and returns false.
			if (!clips.TryGetValue(animation, out c)) {
				c = new AnimationClip();
				c.name = animation;
				clips[animation] = c;
			}
			current = c;
			endTime = Time.time + c.length;
			return true;
		}

		public bool Play() {
			return current != null && Play(current.name);
		}

		public void Stop() {
			endTime = -1f;
		}

		public bool isPlaying { get { return current != null && Time.time < endTime; } }

		public bool IsPlaying(string name) {
			return isPlaying && current.name == name;
		}
	}

	public static class Social {
		static SocialPlatforms.ISocialPlatform active;

		public static SocialPlatforms.ISocialPlatform Active {
			get {
				if (active == null)
					active = new SocialPlatforms.Local();
				return active;
			}
			set { active = value; }
		}

		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	// The default local platform: sign-in succeeds with a local user, and each board keeps its
	// best score.
	public class Local : ISocialPlatform, ILocalUser {
		bool signedIn;
		Dictionary<string, long> boards = new Dictionary<string, long>();

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }
		public string id { get { return "0"; } }
		public string userName { get { return "Local User"; } }

		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			long best;
			if (!boards.TryGetValue(board, out best) || score > best)
				boards[board] = score;
			callback(true);
		}

		public void ShowLeaderboardUI() {
			List<string> shown = new List<string>();
			foreach (KeyValuePair<string, long> b in boards)
				shown.Add(b.Key + ": " + b.Value);
			Debug.Log("Leaderboard: " + string.Join(", ", shown));
		}
	}
}
