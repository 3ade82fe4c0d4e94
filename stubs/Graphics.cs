// Stand-in for the Unity engine's cameras, sprites, sound, textures and immediate-mode GUI
// (namespace UnityEngine). Nothing is drawn or heard: AudioSource records what it would play,
// the screen that ReadPixels reads is black, and GUI.Label/Button record what they would draw.
// The host reads GUI.drawn after a frame and clicks with GUI.Click(x, y): during the next frame's
// OnGUI the first button drawn whose rect holds that point returns true, as the engine gives the
// click to the first control under it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;

		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
	}

	public class Collider2D : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public float panStereo;

		/// <summary>
		/// What would have played: clip, volume and pan.
		/// </summary>
		[System.NonSerialized] public List<(AudioClip clip, float volume, float pan)> played = new List<(AudioClip clip, float volume, float pan)>();

		public void PlayOneShot(AudioClip _clip, float _volume)
		{
			played.Add((_clip, _volume, panStereo));
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public enum TextureFormat
	{
		RGBA32,
		RGB24
	}

	public class Texture2D : Object
	{
		public int width;

		public int height;

		private TextureFormat format;

		private Color[] pixels;

		public Texture2D(int _width, int _height) : this(_width, _height, TextureFormat.RGBA32, false)
		{
		}

		public Texture2D(int _width, int _height, TextureFormat _format, bool _mipmap)
		{
			width = _width;
			height = _height;
			format = _format;
			pixels = new Color[_width * _height];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] _colors)
		{
			pixels = (Color[])_colors.Clone();
		}

		/// <summary>
		/// Nothing to upload: there is no graphics card.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// The screen is never drawn, so what is read from it is black.
		/// </summary>
		public void ReadPixels(Rect _source, int _x, int _y)
		{
			for (int y = 0; y < (int)_source.height; y++)
			{
				for (int x = 0; x < (int)_source.width; x++)
				{
					pixels[(_y + y) * width + _x + x] = Color.black;
				}
			}
		}

		/// <summary>
		/// Rows go top first in the file; the texture's row 0 is its bottom.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			int channels = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] data = new byte[width * height * channels];
			for (int i = 0; i < pixels.Length; i++)
			{
				Color c = pixels[(height - 1 - i / width) * width + i % width];
				float[] values = { c.r, c.g, c.b, c.a };
				for (int k = 0; k < channels; k++)
				{
					data[i * channels + k] = (byte)(Mathf.Clamp01(values[k]) * 255f + 0.5f);
				}
			}
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, channels == 3 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}

	public static class GUI
	{
		/// <summary>
		/// What the last frame's OnGUI drew: each control's rect and text.
		/// </summary>
		public static List<(Rect rect, string text)> drawn = new List<(Rect rect, string text)>();

		private static Vector2? click;

		private static bool clicking;

		/// <summary>
		/// Host call: a click at that point of the screen (y from the top), for the next frame.
		/// </summary>
		public static void Click(float _x, float _y)
		{
			click = new Vector2(_x, _y);
		}

		public static void Label(Rect _rect, string _text)
		{
			drawn.Add((_rect, _text));
		}

		public static bool Button(Rect _rect, string _text)
		{
			drawn.Add((_rect, _text));
			bool pressed = clicking && _rect.Contains(click.Value);
			clicking &= !pressed;
			return pressed;
		}

		internal static void Begin()
		{
			drawn.Clear();
			clicking = click.HasValue;
		}

		internal static void End()
		{
			click = null;
			clicking = false;
		}

		internal static void Reset()
		{
			drawn.Clear();
			click = null;
		}
	}
}
