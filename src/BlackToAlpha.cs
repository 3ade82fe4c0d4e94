/*
 * When make is ticked, Update clears it and copies tex with each pixel's alpha set to its
 * brightest colour channel. The result is written as texture.png one folder above
 * Application.dataPath.
 */
using UnityEngine;

public class BlackToAlpha : MonoBehaviour {

	public bool make;
	public Texture2D tex;

	void Update(){

		if (make) {
			make = false;
			Texture2D blacked = new Texture2D(tex.width,tex.height);

			Color[] cols = tex.GetPixels ();
			for (int i = 0; i < cols.Length; i++) {
				// For example, a colour of (0.2, 0.6, 0.1) gets alpha 0.6, and pure black becomes
				// fully transparent.
				float a = Mathf.Max (Mathf.Max (cols [i].r, cols [i].g), cols [i].b);
				cols [i].a = a;
			}

			blacked.SetPixels (cols);
			blacked.Apply ();
			string path = Application.dataPath + "/../texture.png";
			System.IO.File.WriteAllBytes (path, blacked.EncodeToPNG ());
			Debug.Log (path);
		}
	}
}
