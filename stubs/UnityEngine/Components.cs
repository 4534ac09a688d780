// Stand-in for the Unity engine's plain components: they hold what the code sets and simulate nothing
// (no animator controller, no physics step, no collision events, no drawing). AudioSource plays for the clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		public float speed = 1f;

		/// <summary>A CRC-32 of the name, as a stable id for parameters and states.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (char ch in name)
			{
				crc ^= (byte)ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		T Get<T>(int id) { return parameters.TryGetValue(id, out object v) && v is T t ? t : default(T); }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public void SetFloat(string name, float v) { SetFloat(StringToHash(name), v); }
		/// <summary>
		/// The stub ignores dampTime and deltaTime and sets the value at once, while Unity moves it
		/// toward the target over the damping time.
		/// </summary>
		public void SetFloat(int id, float v, float dampTime, float deltaTime) { SetFloat(id, v); }
		public void SetFloat(string name, float v, float dampTime, float deltaTime) { SetFloat(name, v); }
		public float GetFloat(int id) { return Get<float>(id); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public void SetBool(string name, bool v) { SetBool(StringToHash(name), v); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public void SetInteger(int id, int v) { parameters[id] = v; }
		public void SetInteger(string name, int v) { SetInteger(StringToHash(name), v); }
		public int GetInteger(int id) { return Get<int>(id); }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public void SetLayerWeight(int layer, float w) { layerWeights[layer] = w; }
		/// <summary>
		/// This always returns nameHash 0, whereas Unity reports the state the layer is in.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get { return false; } }
		public bool Play() { return false; }
		public bool Play(string name) { return false; }
		public bool IsPlaying(string name) { return false; }
		public void Stop() { }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		/// <summary>
		/// Here Force and Acceleration change nothing, and no mode moves the body. In Unity all
		/// four modes alter the velocity, and the physics step moves the body.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.VelocityChange) velocity += force;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }

	/// <summary>What the engine hands OnCollisionEnter; nothing sends it here, since there is no physics step.</summary>
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static void Reset() { ignored.Clear(); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		/// <summary>
		/// Every Raycast misses and leaves an empty hit, while Unity tests the colliders along the
		/// ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int anisoLevel = 1;
		/// <summary>
		/// The stub decodes nothing and keeps the given size, while Unity's LoadImage decodes the
		/// image data and resizes the texture to it.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Compress(bool highQuality) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// Every point lands at the screen's centre, with its distance from the camera as z. Unity
		/// projects the point through the camera, and its ScreenPointToRay uses the given pixel.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(Screen.width / 2f, Screen.height / 2f, Vector3.Distance(p, transform.position)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy;
	}

	public class ParticleEmitter : Component
	{
		public Particle[] particles = new Particle[0];
		public float maxEnergy = 1f;
		public int particleCount { get { return particles.Length; } }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		/// <summary>
		/// playOnAwake is not acted on here, so a source starts only when Play is called, while
		/// Unity starts it on awake.
		/// </summary>
		public bool loop, mute, playOnAwake = true;
		float endsAt = -1f;
		public bool isPlaying { get { return clip != null && endsAt >= 0 && (loop || Time.time < endsAt); } }
		public void Play() { endsAt = clip == null ? -1f : Time.time + clip.length; }
		public void Stop() { endsAt = -1f; }
	}
}
