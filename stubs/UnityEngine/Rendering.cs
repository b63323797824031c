// Stand-in for the game engine's rendering parts: plain state that the scripts set and read, with
// nothing drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.ContainsKey(name) ? textures[name] : null; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AnimationClip : Object {}

	public class AnimationState {
		public float speed = 1;
		public float time;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		/// <summary>
		/// Only sets isPlaying, which then never clears; Unity plays the clip and clears isPlaying
		/// when it ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
