using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

///
/// 	Controller for the results page.
///
public class Results : Section
{
	
	private const float barAnimTimeMax = 2.0f;
	private bool showMissions;
	
	public Sprite[] tips;
	public static bool record;
	
	public static Results instance = null;
	
	private GameObject[] stubs;
	private List<GameObject> current;
	private GameObject goMissions;
	private GameObject goStats;
	
	private bool initialized;
	
	private int prevLevel;
	private int postLevel;
	private int preMissions;
	private int postMissions;
	private float preProg;
	private float postProg;
	private bool doLevelAnim;
	private float barAnimTime;
	
	private Vector2 prepos;
	private bool onDrag;
	
	private Mission[] complet;
	private Mission[] newMis;
	private List<MissionLabel> completedMissions;
	private int points;
	
	private bool newValues;
	private float barSize = -1f;
	
	private bool first = true;
	
	public bool rewardGiven = true;
	
	
	
	public void Start()
	{
		instance = this;
		if (!initialized)
			Initialize();
	}
	
	///
	/// 	Initialize a list of gameobjects with mission data. They are activated or deactivated as needed.
	///
	private void Initialize()
	{
		if (!initialized)
		{
			initialized = true;
			stubs = new GameObject[3];
			for (int i = 0; i < 3; i ++)
			{
				stubs[i] = transform.Find("c/c/missions/mission" + (i+ 1).ToString()).gameObject;
				stubs[i].SetActive(false);
			}
			
			current = new List<GameObject>();
		}
	}
	
	///
	/// 	Show results page
	///
	public void GoStats(bool _doSound = true)
    {
			if (first)
			{
				Publi.CheckInterstitial();		
				first = false;
			}
		if (_doSound)
			Audio.instance.Play(Audio.Clips.Button, 1, 0);
		showMissions = false;
		transform.Find("new_button").gameObject.SetActive(false);
		transform.Find("back_button").gameObject.SetActive(true);
		transform.Find("share_button").gameObject.SetActive(true);
		transform.Find("upgrades_button").gameObject.SetActive(true);
	}
	
	///
	/// Go back to main menu.
	///
	public void Menu()
    {
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
        Hide();
        StoreGeneral.instance.menu.Show();
    }
    
    ///
	/// 	Show missions panel
	///
    public void GoChallenges()
    {
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
        showMissions = true;
    }
    
    public void GoUpdates()
    {
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
        Hide();
        StoreGeneral.instance.home.Show();
    }
	
	///
	/// Set up the level/progress animation.
	///
	private void DoLevelAnimation()
	{
		doLevelAnim = true;
		
		prevLevel = MissionManagement.GetLevel(preMissions);
		postLevel = MissionManagement.GetLevel(postMissions);
		
		preProg = MissionManagement.GetLevelProgress(preMissions);
		postProg = MissionManagement.GetLevelProgress(postMissions);
		
		barAnimTime = barAnimTimeMax;
	}
	
	///
	/// Animate mission progress bars and teh final result animation.
	///
	private void BarAnimKeepup()
	{
		barAnimTime -= Time.deltaTime;
		
		if (barAnimTime < 0)
		{
			if (!rewardGiven)
            {
                StoreGeneral.instance.getReward.Show();
                rewardGiven = true;
                if (MissionManagement.GetLevel() < MissionManagement.topLevel) 
                {
                    transform.Find("c/c/missions/stats").gameObject.SetActive(true);
                    transform.Find("new_button").gameObject.SetActive(true);
                    transform.Find("c").GetComponent<ScrollRect>().enabled = true;
                }
                else showMissions = false;
            }
            else
            {
                doLevelAnim = false;
                float ani = 1.45f;
                int count = 0;
                if (completedMissions != null && completedMissions.Count > 0)
                {
                    foreach (MissionLabel lab in completedMissions)
                    {
                        if (lab != null)
                            lab.DoEnter(ani);
                        ani += 0.25f;
				        count ++;
			        }
			        completedMissions.Clear();
			    }
			}	
		}
		
		float firstB = 0f;
		float secB = 0f;
		
		if (prevLevel == postLevel)
			firstB = 1f;
		else
		{
			float total = 1 - preProg + postProg;
			firstB = (1 - preProg) / total;
		}
		
		secB = 1 - firstB;
		
		int lvl = prevLevel;
		float result = 0f;
		if ((barAnimTime / barAnimTimeMax) >= (1 - firstB))
		{
			result = Mathf.Lerp(preProg, prevLevel == postLevel? postProg : 1, 1 - ((barAnimTime / barAnimTimeMax - secB) / firstB));
		}
		else
		{
			result = Mathf.Lerp(postLevel == MissionManagement.topLevel? 1: 0, postProg, 1 - ((barAnimTime / barAnimTimeMax) / (secB)));
			lvl = postLevel;
		}
		
		transform.Find("c/c/missions/bar").GetComponent<RectTransform>().offsetMax = new Vector2(Mathf.Lerp(0, barSize, result), 0f);
		
		transform.Find("c/c/missions/text_level").GetComponent<Text>().text = Localization.GetText(70) + " " + (lvl).ToString();
	}

	public void StartDrag()
	{
		onDrag = true;
	}
	
	
	public void Share()
	{
		Audio.instance.Play(Audio.Clips.Button, 1, 0);
		prepos = transform.Find("c").GetComponent<ScrollRect>().normalizedPosition;
		transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, prepos.y);
		transform.Find("c/c/stats/challenges").gameObject.SetActive(false);
		transform.Find("c/c/stats/play_button").gameObject.SetActive(false);
		
		transform.Find("c/c/stats/score").position -= Vector3.up * 0.25f;
		
		transform.Find("c/c/stats/distance").position -= Vector3.up * 0.5f;
		transform.Find("c/c/stats/souls").position -= Vector3.up * 0.5f;
		transform.Find("c/c/stats/combo").position -= Vector3.up * 0.5f;
		
		transform.Find("c/c/stats/distance_label").position -= Vector3.up * 0.5f;
		transform.Find("c/c/stats/souls_label").position -= Vector3.up * 0.5f;
		transform.Find("c/c/stats/combo_label").position -= Vector3.up * 0.5f;
		transform.Find("c/c/stats/doubler").gameObject.SetActive(false);

#if UNITY_IOS
		SocialSins.instance.ResultsPic(points);

#endif
	}
	
	public void UnShare()
	{
		transform.Find("c/c/stats/challenges").gameObject.SetActive(true);
		transform.Find("c/c/stats/play_button").gameObject.SetActive(true);
		
		transform.Find("c/c/stats/score").position += Vector3.up * 0.25f;
		
		transform.Find("c/c/stats/distance").position += Vector3.up * 0.5f;
		transform.Find("c/c/stats/souls").position += Vector3.up * 0.5f;
		transform.Find("c/c/stats/combo").position += Vector3.up * 0.5f;
		
		transform.Find("c/c/stats/distance_label").position += Vector3.up * 0.5f;
		transform.Find("c/c/stats/souls_label").position += Vector3.up * 0.5f;
		transform.Find("c/c/stats/combo_label").position += Vector3.up * 0.5f;
		transform.Find("c/c/stats/doubler").gameObject.SetActive(Stats.doubleStars);
		transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = prepos;
		// activar botones ocultos y desplazar los elementos a su posicion original.
	}
	
	public void StopDrag()
	{
		onDrag = false;
		
		if (!showMissions)
		{
			if (transform.Find("c").GetComponent<ScrollRect>().normalizedPosition.x < 0.95f)
			{
				showMissions = true;
				return;
			}
		}
		
		if (showMissions)
		{
			if (transform.Find("c").GetComponent<ScrollRect>().normalizedPosition.x > 0.05f)
			{
				GoStats(false);
				return;
			}
		}
	}
	
	///
	/// 	Distributions update for sliding animation and button effects and barlerp animation
	///
	private void Update()
	{
		if (!onDrag)
		{
			Vector2 newP = transform.Find("c").GetComponent<ScrollRect>().normalizedPosition;
			newP.x = Mathf.Lerp(newP.x, showMissions? (0) : (1), Time.deltaTime * 5f);
			transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = newP;
		}
		
		if (doLevelAnim)
			BarAnimKeepup();
		
		if (transform.Find("c/c/stats/shine").GetComponent<Image>().enabled)
		{
			transform.Find("c/c/stats/shine").transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15f));
		}
	}
	
	///
	/// Obtain the list of missions and distribute accordignly on the screen.
	///
	private bool SetupMissions()
	{
		int complets = 0;
		
		bool completeds = false;
		
		for (int i = current.Count -1; i >=0; i --)
		{
			Destroy(current[i]);
		}
		current.Clear();
		
		complet = MissionManagement.sessionMissions;
		
		for (int i = 0; i < MissionManagement.sessionMissions.Length; i ++)
		{
			
			GameObject g = Instantiate(stubs[i]);
			g.transform.SetParent(transform.Find("c/c/missions").transform);
			g.transform.localScale = stubs[i].transform.localScale;
			g.transform.localPosition = stubs[i].transform.localPosition;
			
			g.GetComponent<RectTransform>().offsetMax = stubs[i].GetComponent<RectTransform>().offsetMax;
			g.GetComponent<RectTransform>().offsetMin = stubs[i].GetComponent<RectTransform>().offsetMin;
			
			g.name = "gMission" + (i).ToString();
			g.SetActive(true);
			current.Add(g);
			g.GetComponent<MissionLabel>().Poblate(MissionManagement.sessionMissions[i]);
			
			if (MissionManagement.sessionMissions[i].GetLastProgress() != MissionManagement.sessionMissions[i].GetProgress())
			{
				completeds = true;
				if (MissionManagement.sessionMissions[i].completed)
					complets ++;
			}
			g.GetComponent<MissionLabel>().DoAnimation(0.25f * (complets-1) + 2f);
		}
		
		preMissions = Mathf.Clamp(MissionManagement.GetComplete().Length - complets, 0, int.MaxValue);
		postMissions = MissionManagement.GetComplete().Length;
		
		prevLevel = MissionManagement.GetLevel(preMissions);
		postLevel = MissionManagement.GetLevel(postMissions);
		if (complets > 0)
        {
	    	Invoke("DoLevelAnimation", 5.05f);
	    	if (postLevel != prevLevel)
            {
                rewardGiven = false;
                transform.Find("c/c/missions/stats").gameObject.SetActive(false);
                transform.Find("c").GetComponent<ScrollRect>().enabled = false;
                transform.Find("new_button").gameObject.SetActive(false);
            }
        }
		
		newMis = MissionManagement.GetCurrent();
		int loop = 0;
		
		for (int i = 0; i < newMis.Length; i ++)
		{
			while (i < newMis.Length && !MissionManagement.sessionMissions[i].completed)
				i++;
			
			int iNou = -1;
			bool trobat = false;
			while (!trobat && loop < newMis.Length)
			{
				bool old = false;
				for (int j = 0; j < MissionManagement.sessionMissions.Length; j ++)
				{
					old = old || (MissionManagement.sessionMissions[j] == newMis[loop]);
				}
				if (!old)
				{
					trobat = true;
					iNou = loop;
				}
				
				loop ++;
			}
			
			if (trobat)
			{
				GameObject g = Instantiate(stubs[i]);
				g.transform.SetParent(transform.Find("c/c/missions").transform);
				g.transform.localScale = stubs[i].transform.localScale;
				
				Vector3 pos = stubs[i].transform.localPosition;
				pos.x = -621f;
				g.GetComponent<RectTransform>().offsetMax = stubs[i].GetComponent<RectTransform>().offsetMax;
			
				g.GetComponent<RectTransform>().offsetMin = stubs[i].GetComponent<RectTransform>().offsetMin;
			
				g.transform.localPosition = pos;
				
				g.name = "gMissionNew" + (i).ToString();
				g.SetActive(true);
				current.Add(g);
				g.GetComponent<MissionLabel>().Poblate(newMis[iNou]);
				if (completedMissions == null) completedMissions = new List<MissionLabel>();
				completedMissions.Add(g.GetComponent<MissionLabel>());
				completeds = true;
			}
		}
		
		MissionManagement.StartGame();
		
		goStats = transform.Find("c/c/missions/stats").gameObject;
		goMissions = transform.Find("c/c/stats/challenges").gameObject;
		transform.Find("c/c/missions/bar").GetComponent<RectTransform>().offsetMax = new Vector2(Mathf.Lerp(0, barSize, MissionManagement.GetLevelProgress(preMissions)), 0f);
		transform.Find("c/c/missions/text_level").GetComponent<Text>().text = Localization.GetText(70) + " " + (prevLevel == MissionManagement.topLevel? Localization.GetText(71) : prevLevel.ToString());
		return completeds;
	}
	
	///
	/// 	Set a tip randomly.
	///
	private void SetTip()
	{
		List<int> validTips = new List<int>();
		for (int i = 0; i < 8; i ++)
		{
			if (i == 4)
			{
#if UNITY_ANDROID
				if (Stats.supporterBought == 1)
#endif
#if UNITY_IOS
				if (Purchases.GetSupporter() > 0)
#endif
					validTips.Add(i);
			}
			else validTips.Add(i);
		}
		
		int ind = validTips[UnityEngine.Random.Range(0, validTips.Count)];
		transform.Find("tipImage").GetComponent<Image>().sprite = tips[ind];
		transform.Find("tip").GetComponent<Text>().text = Localization.GetText(270 + ind);
	}
	
	///
	/// Load the last game session results, count the stars adn everything.
	/// Obtain sessionMissions and other relevant data.
	///
	public void GetValues()
	{
		if (!initialized)
			Initialize();
		
		SetTip();
		first = true;
		transform.Find("new_button").gameObject.SetActive(true);
		transform.Find("back_button").gameObject.SetActive(false);
		transform.Find("share_button").gameObject.SetActive(false);
		transform.Find("upgrades_button").gameObject.SetActive(false);
		newValues = true;
		
		transform.Find("c/c/stats/new_record").GetComponent<Image>().enabled = record;
		transform.Find("c/c/stats/shine").GetComponent<Image>().enabled = record;
		transform.Find("c/c/stats/score_title").GetComponent<Text>().text = Localization.GetText(record? 90 : 78);
		record = false;
		
		if (barSize < 0f)
		{
			barSize = transform.Find("c/c/missions/bar").GetComponent<RectTransform>().offsetMax.x;
		}	
		
		transform.Find("c").GetComponent<ScrollRect>().enabled = MissionManagement.sessionMissions.Length > 0;

		bool hasMissions = SetupMissions();
		goMissions.SetActive(MissionManagement.sessionMissions.Length > 0);
		Vector2 newP = transform.Find("c").GetComponent<ScrollRect>().normalizedPosition;
		newP.x = hasMissions? (0) : (1);
		transform.Find("c").GetComponent<ScrollRect>().normalizedPosition = newP;
		if (!hasMissions)
			GoStats(false);
		
		showMissions = hasMissions;
		
		transform.Find("c/c/stats/souls").GetComponent<Text>().text = Control.instance.total.ToString();
		transform.Find("c/c/stats/distance").GetComponent<Text>().text = LevelSystem.instance.metros.ToString("0.0");
		transform.Find("c/c/stats/score").GetComponent<Text>().text = Control.instance.points.ToString();
		transform.Find("c/c/stats/combo").GetComponent<Text>().text = Control.instance.bonusPoints.ToString(); 
		
		transform.Find("c/c/stats/doubler").gameObject.SetActive(Stats.doubleStars);
		
		points = Control.instance.points;
	}
	
	public override void Show()
	{
		StoreGeneral.instance.general.Show();
		base.Show();
	}
}
