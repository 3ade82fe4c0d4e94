/*
 * A shop entry for one skill, with a two-step purchase: Buy hides the "buy" button to expose
 * "confirm", and Confirm passes the skill index to SkillList. Poblate fills the entry from
 * Skills.GetInfo, and a static list of all entries lets any of them reset the others to their
 * default state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// Button for a skill to buy.
public class SkillButton : MonoBehaviour
{
    /// <summary>
    /// Shared by every button; rebuilt in Start after Awake discards it.
    /// </summary>
    public static List<SkillButton> skillButtons;
	public int index;
	public Skills.VisualInfo info;
	private GameObject buy;
	private GameObject confirm;
	
	public Color[] textColors;

	
	public void Awake()
	{
		if (skillButtons != null)
		{
			// Each Awake drops the whole list, so only buttons whose Start runs after the last
			// Awake stay registered.
			skillButtons = null;
		}
		buy = transform.Find("buy").gameObject;
		confirm = transform.Find("confirm").gameObject;
	}
	
	public void Start()
	{
	    if (skillButtons == null) skillButtons = new List<SkillButton>();
	    
	    skillButtons.Add(this);
		RefreshMode(true);
	}
	
	///
	/// Hide button if not available or not unlocked yet.
	///
	public void RefreshMode(bool force = false)
	{
		// Both controls show only when the skill is both available and unlocked.
		if (!info.available || !info.unlocked)
		{
			buy.SetActive(false);
			confirm.SetActive(false);
		}
		else 
		{
			buy.SetActive(true);
			confirm.SetActive(true);
		}
	}
	
	/// <summary>
	/// Refresh the status of the other SkillButtons.
	/// </summary>
	public void Select()
	{
	    // Resetting all buttons brings back any "buy" button hidden by a purchase that was never
	    // confirmed.
	    foreach(SkillButton sb in skillButtons)
	    {
	        sb.RefreshMode(true);
	    }
	}
	
	///
	/// Hide button after purchase (not until the confirmation).
	///
	public void Buy()
	{
	    // Resets every button first, so at most one skill waits for confirmation at a time.
	    foreach(SkillButton sb in skillButtons)
	    {
	        sb.RefreshMode(true);
	    }
	    
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
	    if (info.feathers)
	    {
	    	// Nothing is deducted here; hiding "buy" only reveals "confirm". Feathers short opens
	    	// the rune popup, while souls short does nothing.
	    	if (Stats.feathers >= info.cost)
	    	{
			transform.Find("buy").gameObject.SetActive(false);
			}
			else
			{
				StoreGeneral.instance.buyRunes.Show();
			}
	    }
	    else if (Stats.souls >= info.cost)
		{
		transform.Find("buy").gameObject.SetActive(false);
		}
	}
	
	///
	/// 	Purchase confirmation.
	///
	public void Confirm()
	{
		Audio.instance.Play(Audio.Clips.ButtonBuy, 1, 0);
		SkillList.instance.Buy(index);
	}

	///
	/// 	Fill in the skill details for user event reaction and actual data.
	///
	public void Poblate(int _index)
	{
        index = _index;
        info = Skills.GetInfo((Skills.Skill)index);
        // Looks up the children here too, in case Poblate runs before Awake.
        if (buy == null)
        {
            buy = transform.Find("buy").gameObject;
            confirm = transform.Find("confirm").gameObject;
        }
        transform.Find("name").GetComponent<Text>().text = info.title;
        transform.Find("buy/text").GetComponent<Text>().text = info.cost.ToString();
        transform.Find("buy/rune").gameObject.SetActive(info.feathers);
        transform.Find("buy/star").gameObject.SetActive(!info.feathers);
        if (info.unlocked)
        {
        	transform.Find("description").GetComponent<Text>().text = info.description;
        	transform.Find("description_locked").gameObject.SetActive(false);
        	transform.Find("description_unlock").gameObject.SetActive(false);
        	transform.Find("description").gameObject.SetActive(true);
        }
        else
        {
			transform.Find("description_locked").gameObject.SetActive(true);
        	transform.Find("description_unlock").gameObject.SetActive(true);
        	transform.Find("description").gameObject.SetActive(false);
        	transform.Find("description_unlock").GetComponent<Text>().text = info.unlockDescription;
        	transform.Find("description_locked").GetComponent<Text>().text = info.description;
		}
		
		// Colour slot 0 marks an unlocked skill, and slot 2 a locked one.
		transform.Find("name").GetComponent<Text>().color = textColors[info.unlocked? 0 : 2];
        
        // The parent must carry a SkillList whose icons array is indexed by skill.
        transform.Find("avatar").GetComponent<Image>().sprite = transform.parent.GetComponent<SkillList>().icons[index];
        
        if (info.unlocked)
        {
        	for (int i = 0; i < 7; i ++)
        	{
          		// Seven level slots; at lvl 3 tokens 0 and 1 light (1 < 3, 2 < 3), and a maxed
          		// skill lights all seven.
          		transform.Find("token" + i).GetComponent<Image>().enabled = i+1 < info.lvl || info.maxed;
				transform.Find("empty" + i).GetComponent<Image>().enabled = true;
			}
        }
        else
        {
        	for (int i = 0; i < 7; i ++)
        	{
          		transform.Find("token" + i).GetComponent<Image>().enabled = false;
				transform.Find("empty" + i).GetComponent<Image>().enabled = false;
			}
        }
		
		RefreshMode(true);
	}
}
