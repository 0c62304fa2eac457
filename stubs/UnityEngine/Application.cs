// Engine stand-in (not Unity): time, input, logging, the device, saved preferences and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static float delta;
		internal static int frame;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
	}

	public enum KeyCode { C, M, O, S, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8 }

	public static class Input
	{
		/// <summary>True only in the frame in which the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

		public static Vector3 mousePosition { get { return Engine.pointer; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	public enum SystemLanguage { English, French, German, Italian, Polish, Portuguese, Russian, Spanish, Ukrainian, Unknown }

	public static class Application
	{
		/// <summary>The program's folder, where the build copies the Resources folder.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		/// <summary>The language of the machine's user interface culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture))
					c = c.Parent;
				SystemLanguage language;
				return Enum.TryParse(c.EnglishName, out language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	public static class SystemInfo
	{
		/// <summary>Derived from the machine's name, so it stays the same from run to run.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	/// <summary>Kept in PlayerPrefs.txt beside the program, so progress lasts from one run to the next.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] kv = line.Split('\t');
							values[kv[0]] = int.Parse(kv[1], CultureInfo.InvariantCulture);
						}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value.ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>A new run of the program reads the file again.</summary>
		internal static void Forget() { values = null; }
	}

	/// <summary>Reads Application.dataPath/Resources: .wav clips, .png pictures and .txt text.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path), name = Path.GetFileName(path);
			Object asset = null;
			if (File.Exists(file + ".wav"))
				asset = new AudioClip { name = name, seconds = WavSeconds(File.ReadAllBytes(file + ".wav")) };
			else if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				Texture2D tex = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
				tex.SetPixels(new Color[tex.width * tex.height]);
				asset = systemTypeInstance == typeof(Sprite) ? Sprite.Create(tex, new Rect(Vector2.zero, new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f)) : tex;
			}
			else if (File.Exists(file + ".txt"))
				asset = new TextAsset { name = name, content = File.ReadAllText(file + ".txt") };
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>The data chunk's size over the format chunk's bytes per second.</summary>
		static float WavSeconds(byte[] wav)
		{
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(wav, at + 16);
				else if (id == "data")
					return (float)BitConverter.ToInt32(wav, at + 4) / byteRate;
			}
			return 0;
		}
	}
}
