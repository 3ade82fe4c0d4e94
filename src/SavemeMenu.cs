/*
 * The revive menu offered when a run ends, with an ad-based free revive or a feather price that
 * doubles with each paid revive. Show picks the free or paid layout and fills in the price, Update
 * pulses the active button and fits the price labels to their text, and the buttons either revive,
 * open the rune popup, or end the run.
 */
using UnityEngine;
using UnityEngine.UI;

/// Menu for revive.
public class SavemeMenu : Section 
{
	private GameObject savemeFree;
	private GameObject saveme1;
	private GameObject saveme2;
	
    private bool modeFree;
    private RectTransform rtFree;
	private RectTransform rt1;
	private RectTransform rt2;
	
	/// <summary>
	/// Price is 2 to the power of revives used, not counting the free one; restarts 3 with
	/// free_restart true gives 2^2 = 4, restarts 0 gives 1.
	/// </summary>
	private int revivePrice
	{
		get 
		{
			int revivesActuals = Control.instance.restarts;
			if (Control.instance.free_restart && revivesActuals > 0)
			{
				revivesActuals --;
			}
			return Mathf.Clamp(Mathf.FloorToInt(Mathf.Pow(2, revivesActuals)), 1, int.MaxValue);
		}
	}
	
	public override void Hide()
	{
		base.Hide();
	}

	public override void Show()
	{
		base.Show();
		StoreGeneral.instance.hud.Hide();
		
		if (savemeFree == null)
		{
			savemeFree = transform.Find("saveme_free").gameObject;
			saveme1 = transform.Find("saveme1").gameObject;
			saveme2 = transform.Find("saveme2").gameObject;
		}
		
		// Free only on the first death of a run, before the free revive is used and while a video
		// is available.
		bool isFree = Control.instance.restarts == 0 && !Control.instance.free_restart && Publi.videoDisponible;
		modeFree = isFree;
		int price = revivePrice;
		savemeFree.SetActive(isFree);
		// saveme1 is shown alongside the free button, and saveme2 only in paid mode.
		saveme1.SetActive(isFree);
		saveme2.SetActive(!isFree);
		
		saveme1.transform.Find("price").GetComponent<Text>().text = price.ToString();
		saveme2.transform.Find("price").GetComponent<Text>().text = price.ToString();
		
		gameObject.SetActive(true);
	}
    
    public void Update()
    {
        transform.Find("total_feather/text").GetComponent<Text>().text = Stats.feathers.ToString();
		// PingPong at 1.5 speed sweeps the scale from 0.9 to 1.1 in two thirds of a second and
		// back.
		transform.Find((modeFree? "saveme_free" : "saveme2")).transform.localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 1.5f, 1f));
		
		if (rtFree == null)
		{
			rtFree = transform.Find("saveme_free/text2").GetComponent<RectTransform>();
			rt1 = transform.Find("saveme1/price").GetComponent<RectTransform>();
			rt2 = transform.Find("saveme2/price").GetComponent<RectTransform>();
		}
		
		Vector2 offsetMax = rtFree.offsetMax;
		// Right edge grows with text length; one character gives about -19.9, and Lerp clamps at
		// 45 from nine characters up.
		offsetMax.x = Mathf.Lerp(-27.6f, 45, rtFree.GetComponent<Text>().text.Length / 9f);
		rtFree.offsetMax = offsetMax;
		
		offsetMax = rt1.offsetMax;
		offsetMax.x = Mathf.Lerp(-19, 45, rt1.GetComponent<Text>().text.Length / 9f);
		rt1.offsetMax = offsetMax;
		
		offsetMax = rt2.offsetMax;
		offsetMax.x = Mathf.Lerp(-19, 45, rt2.GetComponent<Text>().text.Length / 9f);
		rt2.offsetMax = offsetMax;
    }
	
	public void FreeRestart()
	{
		bool isFree = !Control.instance.free_restart && Publi.videoDisponible;
		if (isFree)
        {
            Time.timeScale = 0f;
            string unitId = Publi.VerVideo();
            
            Analytics.SaveMeFree(unitId);
            
            Stats.totalSavemes ++;
        }
	}
	
	public void PayFeathers()
	{
		int price = revivePrice;
		if (Stats.feathers >= price)
		{
			Stats.AddFeathers(-1*price);
			StoreGeneral.instance.jackpot.Show();
			Hide();
			Analytics.SaveMe();
			Stats.totalSavemes ++;
		}
		else
		{
			// Opening the rune popup while this menu is still active makes it record the revive
			// screen and restore the HUD when it closes.
			StoreGeneral.instance.buyRunes.Show();
		}
	}
    
    public void Over()
    {
        Hide();
		
        Control.instance.Decline();
    }
}
