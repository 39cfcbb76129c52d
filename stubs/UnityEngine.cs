// Stand-in for the Unity engine (UnityEngine): a plain engine with only what the game's scripts call.
// Unity cannot run here; this runs the scripts' objects, components, invokes and frames in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool _mort;
		internal virtual bool mort => _mort;

		public static Object Instantiate (Object original)
		{
			// Only prefabs from Resources.Load can be copied here, while Unity's Instantiate
			// clones any object.
			GameObject copie = ((Prefab) original).construit ();
			copie.name = original.name + "(Clone)";
			return copie;
		}
		public static void Destroy (Object obj)
		{
			// Destruction is immediate and applies to GameObjects only; Unity defers it to the end
			// of the frame and also removes a component passed in.
			if (obj is GameObject g && !g.mort)
				g.detruire ();
		}
		public static bool operator == (Object a, Object b) => a is null ? b is null || b.mort : b is null ? a.mort : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
	}

	class Prefab : Object
	{
		internal Func<GameObject> construit;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal string scene = Moteur.enConstruction ?? Moteur.sceneActive;
		bool actif = true;

		public GameObject (string name)
		{
			this.name = name;
			// Every object gets a RectTransform, where Unity gives a new object a plain Transform.
			components.Add (new RectTransform { gameObject = this });
			Moteur.racines.Add (this);
		}
		public Transform transform => (Transform) components [0];
		public bool activeSelf => actif;
		public bool activeInHierarchy => actif && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => actif = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour m) {
				m.appelle ("Awake");
				Moteur.starts.Add (m);
			}
			return c;
		}
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			// The options are ignored here, whereas Unity logs an error under RequireReceiver when
			// no method answers.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ())
				m.appelle (methodName, value);
		}
		internal void detruire ()
		{
			if (transform.parent == null)
				Moteur.racines.Remove (this);
			else
				transform.parent.enfants.Remove (transform);
			marque ();
		}
		void marque ()
		{
			_mort = true;
			foreach (Transform enfant in transform.enfants.ToList ())
				enfant.gameObject.marque ();
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ())
				m.appelle ("OnDestroy");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool mort => gameObject.mort;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		public void Invoke (string methodName, float time) => Moteur.invokes.Add ((this, methodName, Time.fixedTime + time, Moteur.ordre++));
		public void CancelInvoke (string methodName) => Moteur.invokes.RemoveAll (i => i.cible == this && i.nom == methodName);

		// Calls the method of that name, public or not, declared here or in a base type: with the
		// value when it takes one parameter, without when it takes none.
		internal void appelle (string nom, object valeur = null)
		{
			for (Type t = GetType (); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == nom);
				if (m != null) {
					m.Invoke (this, m.GetParameters ().Length == 1 ? new [] { valeur } : null);
					return;
				}
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> enfants = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation;
		public Transform parent { get; private set; }

		public Vector3 position {
			// World position only adds the parents' offsets, while Unity also applies their
			// rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : Quaternion.Euler (parent.rotation.eulerAngles + localRotation.eulerAngles);
			set => localRotation = parent == null ? value : Quaternion.Euler (value.eulerAngles - parent.rotation.eulerAngles);
		}
		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value);
		}
		public int childCount => enfants.Count;
		public Transform GetChild (int index) => enfants [index];
		/// <summary>
		/// Finds direct children by name only, while Unity's Find also accepts a path joined by
		/// '/'.
		/// </summary>
		public Transform Find (string n) => enfants.FirstOrDefault (e => e.gameObject.name == n);
		public void SetParent (Transform p)
		{
			Vector3 monde = position;
			if (parent == null)
				Moteur.racines.Remove (gameObject);
			else
				parent.enfants.Remove (this);
			parent = p;
			// A null parent throws here, where Unity's SetParent (null) moves the object to the
			// root.
			p.enfants.Add (this);
			position = monde;
		}
		public void SetAsLastSibling ()
		{
			parent.enfants.Remove (this);
			parent.enfants.Add (this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		public static float Distance (Vector3 a, Vector3 b) => (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static bool operator == (Vector3 a, Vector3 b) => Distance (a, b) < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	// Holds Euler angles, as the scripts only build rotations from them and read them back.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
		public static Quaternion Euler (float x, float y, float z) => Euler (new Vector3 (x, y, z));
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		/// <summary>
		/// Compares exactly, where Unity's Color equality allows a tiny difference.
		/// </summary>
		public static bool operator == (Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator != (Color x, Color y) => !(x == y);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2} alpha {3:0.##}", (int) Math.Round (r * 255), (int) Math.Round (g * 255), (int) Math.Round (b * 255), a);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class ColorUtility
	{
		public static bool TryParseHtmlString (string htmlString, out Color color)
		{
			color = new Color ();
			// Only "#RRGGBB" parses here, while Unity also accepts "#RGB", forms with alpha and
			// colour names.
			if (htmlString == null || htmlString.Length != 7 || htmlString [0] != '#' || !int.TryParse (htmlString.Substring (1), NumberStyles.HexNumber, null, out int rgb))
				return false;
			color = new Color32 ((byte) (rgb >> 16), (byte) (rgb >> 8), (byte) rgb, 255);
			return true;
		}
	}

	public static class Random
	{
		static System.Random hasard = new System.Random ();
		public static int Range (int min, int max) => hasard.Next (min, max);
		public static float Range (float min, float max) => min + (float) hasard.NextDouble () * (max - min);
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Time
	{
		public static float fixedTime => Moteur.frames / 50f;
	}

	public static class Application
	{
		public static bool isPlaying;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>
		/// Prints the clip's name instead of playing any sound.
		/// </summary>
		public void Play () => Console.WriteLine ("♪ " + clip?.name);
	}

	// Unity's Assets/Resources: the files copied beside the program, and the prefabs of the scenes file.
	public static class Resources
	{
		static string dossier = Path.Combine (AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// Only the scenes file's prefabs load this way, while Unity loads any asset.
		/// </summary>
		public static Object Load (string path) => Scenes.prefabs.TryGetValue (path, out Func<GameObject> construit) ? new Prefab { name = path, construit = construit } : null;

		public static T Load<T> (string path) where T : Object
		{
			string fichier = Path.Combine (dossier, path);
			string nom = Path.GetFileName (path);
			if (typeof (T) == typeof (TextAsset) && File.Exists (fichier + ".json"))
				return new TextAsset { name = nom, text = File.ReadAllText (fichier + ".json") } as T;
			if (typeof (T) == typeof (Sprite) && File.Exists (fichier + ".png"))
				return new Sprite { name = nom } as T;
			if (typeof (T) == typeof (AudioClip) && File.Exists (fichier + ".wav")) {
				// A PCM WAV: its data follows a 44-byte header, at the byte rate given at offset 28.
				byte[] wav = File.ReadAllBytes (fichier + ".wav");
				return new AudioClip { name = nom, length = (wav.Length - 44) / (float) BitConverter.ToInt32 (wav, 28) } as T;
			}
			return null;
		}
	}

	// The engine's state and its frame loop (run by the player).
	static class Moteur
	{
		internal static List<GameObject> racines = new List<GameObject> ();
		internal static List<string> scenes = new List<string> ();
		internal static string sceneActive, enConstruction;
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour> ();
		internal static List<(MonoBehaviour cible, string nom, float quand, long ordre)> invokes = new List<(MonoBehaviour, string, float, long)> ();
		internal static long ordre, frames;

		// One frame of 1/50 s: due Starts, then due Invokes in time order, then tweens.
		internal static void frame ()
		{
			frames++;
			List<MonoBehaviour> aDemarrer = starts.ToList ();
			starts.Clear ();
			// Start runs on the next frame even when the object is inactive, whereas Unity waits
			// until it becomes active.
			foreach (MonoBehaviour m in aDemarrer)
				if (!m.mort)
					m.appelle ("Start");
			while (invokes.Any (i => i.quand <= Time.fixedTime + 1e-4f)) {
				var suivant = invokes.Where (i => i.quand <= Time.fixedTime + 1e-4f).OrderBy (i => i.quand).ThenBy (i => i.ordre).First ();
				invokes.Remove (suivant);
				if (!suivant.cible.mort)
					suivant.cible.appelle (suivant.nom);
			}
			LeanTween.update ();
		}
	}
}
