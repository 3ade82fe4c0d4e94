// Stand-in for the Android share plug-in: prints what the share sheet would get and keeps it in
// AndroidSocialGate.shared for the host.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
	public static List<string> shared = new List<string>();

	public static void StartShareIntent(string _title, string _text, string _facebookId)
	{
		Share(_title + " | " + _text);
	}

	public static void StartShareIntent(string _title, string _text, Texture2D _image, string _facebookId)
	{
		Share(_title + " | " + _text + " | image " + _image.width + "x" + _image.height);
	}

	private static void Share(string _what)
	{
		System.Console.WriteLine("Share: " + _what);
		shared.Add(_what);
	}
}
