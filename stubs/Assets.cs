// Stand-in for the game engine's assets and platform bridges: Resources (files under
// Assets/Game/Resources and the prefabs the host registers), text, sprites, textures, sound
// clips and sources, WWW downloads, and the Android classes, which only record their calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

public static class Resources {
	/// <summary>Prefabs by name: engine assets are built by the host, not stored as files.</summary>
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static string Root { get { return Path.Combine(Application.dataPath, "Game", "Resources"); } }

	/// <summary>path has no extension: text from .csv or .txt, a Sprite from .png, an AudioClip from .wav.</summary>
	public static Object Load(string path, Type type) {
		if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
		string file = Path.Combine(Root, path);
		foreach (string ext in type == typeof(Sprite) ? new[] { ".png" } : type == typeof(AudioClip) ? new[] { ".wav" } : new[] { ".csv", ".txt" })
			if (File.Exists(file + ext)) return FromFile(file + ext, type);
		return null;
	}
	public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

	public static T[] LoadAll<T>(string path) where T : Object {
		var list = new List<T>();
		string dir = Path.Combine(Root, path);
		if (Directory.Exists(dir))
			foreach (string file in Directory.GetFiles(dir, "*.png")) list.Add((T)FromFile(file, typeof(T)));
		return list.ToArray();
	}

	static Object FromFile(string file, Type type) {
		string name = Path.GetFileNameWithoutExtension(file);
		byte[] bytes = File.ReadAllBytes(file);
		if (type == typeof(Sprite)) {
			Texture2D tex = Texture2D.FromPng(bytes);
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			sp.name = name;
			return sp;
		}
		if (type == typeof(AudioClip)) {
			// A PCM .wav: the data after the 44-byte header, over the bytes per second.
			return new AudioClip { name = name, length = (bytes.Length - 44) / (float)BitConverter.ToInt32(bytes, 28) };
		}
		return new TextAsset { name = name, text = System.Text.Encoding.UTF8.GetString(bytes) };
	}
}

public class TextAsset : Object {
	public string text;
	public override string ToString() { return text; }
}

public class Texture2D : Object {
	public int width, height;
	public Texture2D(int width, int height) { this.width = width; this.height = height; }

	/// <summary>Reads the size from the PNG header; the pixels are not decoded (nothing is drawn).</summary>
	internal static Texture2D FromPng(byte[] png) {
		return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
	}
	static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
}

public class Sprite : Object {
	public Rect rect;
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
		return new Sprite { rect = rect };
	}
}

public class AudioClip : Object {
	public float length;
}

/// <summary>Plays nothing aloud; it knows what sounds, and until when.</summary>
public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	float m_end = -1;
	List<KeyValuePair<AudioClip, float>> m_shots = new List<KeyValuePair<AudioClip, float>>();

	public bool isPlaying { get { return clip != null && (loop ? m_end >= 0 : Time.time < m_end); } }
	public void Play() { m_end = Time.time + (clip == null ? 0 : clip.length); }
	public void Stop() { m_end = -1; }
	public void PlayOneShot(AudioClip clip) { m_shots.Add(new KeyValuePair<AudioClip, float>(clip, Time.time + clip.length)); }

	/// <summary>What this source plays now, its clip first.</summary>
	public List<AudioClip> Sounding() {
		m_shots.RemoveAll(s => s.Value <= Time.time);
		var list = new List<AudioClip>();
		if (isPlaying) list.Add(clip);
		foreach (var s in m_shots) list.Add(s.Key);
		return list;
	}
}

/// <summary>Fetches a file: URL or an http one; a coroutine that yields it goes on when it is done.</summary>
public class WWW {
	Task<byte[]> m_load;
	public WWW(string url) {
		var uri = new Uri(url);
		m_load = uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri);
	}
	public bool isDone { get { return m_load.IsCompleted; } }
	public Texture2D texture { get { return Texture2D.FromPng(m_load.Result); } }
}

/// <summary>The Android host activity is not here: each call is recorded for the host to print.</summary>
public class AndroidJavaObject {
	public static readonly List<string> calls = new List<string>();
	protected string className;
	public AndroidJavaObject(string className) { this.className = className; }
	public void Call(string methodName, params object[] args) {
		calls.Add(methodName + "(" + string.Join(", ", args) + ")");
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) { }
	public T GetStatic<T>(string fieldName) { return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName); }
}
}
