/*
 * A pop-up offering more runes that hides whatever screens were open beneath it and puts them back
 * on close. Show records whether the pinata or revive screen was active, MiniHide swaps the
 * popup's own contents against the last section in StoreGeneral's history, and Hide restores the
 * pinata object and HUD from the recorded flags before clearing them.
 */
using UnityEngine;
using UnityEngine.UI;

/// Pop-up to obtai nmore runes.
public class RunesPopup : Section 
{
	private bool wasPinata;
	private bool wasJackpot;
	private Section hidden;

	public override void Show()
	{
		base.Show();
		// The flag is ORed with its old value, so a second Show before Hide keeps a true result.
		wasPinata = StoreGeneral.instance.pinata.gameObject.activeSelf || wasPinata;
		if (wasPinata)
		{
			StoreGeneral.instance.pinata.pinata.SetActive(false);
		}
		
		wasJackpot = StoreGeneral.instance.saveme.gameObject.activeSelf || wasJackpot;
		
		MiniHide(true);
	}
	
	private void MiniHide(bool _mode)
	{
		for (int i = 0; i < transform.childCount; i ++)
		{
			if (transform.GetChild(i).gameObject.name != "veil")
				transform.GetChild(i).gameObject.SetActive(_mode);
		}
		
		if (!_mode)
		{
			// Requires previousSection to be non-empty; the section hidden here is remembered so
			// MiniHide(true) can reactivate it.
			hidden = StoreGeneral.instance.previousSection[StoreGeneral.instance.previousSection.Count -1];
			StoreGeneral.instance.previousSection[StoreGeneral.instance.previousSection.Count -1].gameObject.SetActive(_mode);
		}
		else if (hidden != null)
		{
			hidden.gameObject.SetActive(_mode);
			if (wasJackpot)
			{
				StoreGeneral.instance.hud.gameObject.SetActive(true);
			}
			hidden = null;
		}
	}
	
	public override void Hide()
	{
		base.Hide();
		StoreGeneral.instance.pinata.pinata.SetActive(wasPinata);
		StoreGeneral.instance.hud.gameObject.SetActive(wasJackpot);
		wasPinata = false;
		wasJackpot = false;
	}
	
	public void Buy()
	{
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
		MiniHide(false);
		StoreGeneral.instance.store.Show();
	}
	
	public void Free()
	{
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
		MiniHide(false);
		StoreGeneral.instance.store.Show();
	}
	
	///
	/// 	Close this menu without buying runes.
	///
	public void Later()
	{
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
		// Read before Back() so the HUD is set from the flag as it stood before Back runs.
		bool jackpot = wasJackpot;
		Back();
		
		StoreGeneral.instance.hud.gameObject.SetActive(jackpot);
	}
}
