// The engine's part of the game's scene, which is not in this project: Build makes the objects
// that the scene holds, with blank placeholders for the art and the sounds, and loads it. The
// example and the tests play the host with it: they touch entities with a collider of a tag,
// press the debug menu's buttons and read the texts on the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// The screens that no script holds: the host reaches them here.
	/// </summary>
	public static PowerupsSection powerups;

	public static RateMePopup rateme;

	/// <summary>
	/// Makes each missing object on the path; the last one gets the components. Objects under a
	/// UI object are UI objects.
	/// </summary>
	public static GameObject Node(Transform _parent, string _path, params Type[] _components)
	{
		string[] parts = _path.Split('/');
		for (int i = 0; i < parts.Length; i++)
		{
			Transform found = _parent == null ? null : _parent.Find(parts[i]);
			if (found == null)
			{
				Type[] types = i == parts.Length - 1 ? _components : new Type[0];
				found = new GameObject(parts[i], _parent is RectTransform ? types.Append(typeof(RectTransform)).ToArray() : types).transform;
				found.SetParent(_parent);
			}
			_parent = found;
		}
		return _parent.gameObject;
	}

	public static T Add<T>(Transform _parent, string _path) where T : Component
	{
		return Node(_parent, _path, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// A screen of the menus: a UI object, closed unless said.
	/// </summary>
	public static T Section<T>(string _name, bool _open = false) where T : Section
	{
		T section = Node(null, _name, typeof(RectTransform), typeof(T)).GetComponent<T>();
		section.gameObject.SetActive(_open);
		return section;
	}

	public static string Read(Component _screen, string _path)
	{
		return _screen.transform.Find(_path).GetComponent<Text>().text;
	}

	private static T[] Blank<T>(int _count, string _name) where T : UnityEngine.Object, new()
	{
		return Enumerable.Range(0, _count).Select(i => new T { name = _name + i }).ToArray();
	}

	private static void Texts(Transform _parent, params string[] _paths)
	{
		foreach (string path in _paths)
		{
			Node(_parent, path, typeof(Text));
		}
	}

	private static void Images(Transform _parent, params string[] _paths)
	{
		foreach (string path in _paths)
		{
			Node(_parent, path, typeof(Image));
		}
	}

	private static void MissionRow(Transform _parent, string _path)
	{
		Texts(Node(_parent, _path, typeof(MissionLabel)).transform, "text", "progress");
	}

	/// <summary>
	/// Something of that tag touches the entity, as the physics engine would report it.
	/// </summary>
	public static void Touch(Component _entity, string _tag)
	{
		GameObject other = new GameObject(_tag, typeof(Collider2D));
		other.tag = _tag;
		_entity.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
		UnityEngine.Object.Destroy(other);
	}

	/// <summary>
	/// Clicks the middle of the GUI button last drawn with that text, then runs a frame.
	/// </summary>
	public static void Press(string _text)
	{
		Rect rect = GUI.drawn.Last(d => d.text.StartsWith(_text)).rect;
		GUI.Click(rect.x + rect.width / 2f, rect.y + rect.height / 2f);
		Engine.Frames(1);
	}

	public static void Build()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		// Prefabs are assets: they lie under an inactive object, out of the scene.
		Transform prefabs = Node(null, "prefabs").transform;
		prefabs.gameObject.SetActive(false);

		Node(null, "Main Camera", typeof(Camera)).tag = "MainCamera";
		Node(null, "EventSystem");
		Audio audio = Node(null, "Audio", typeof(AudioSource), typeof(Audio)).GetComponent<Audio>();
		audio.clips = Enum.GetNames(typeof(Audio.Clips)).Select(n => new AudioClip { name = n }).ToArray();
		Add<LevelSystem>(null, "LevelSystem");
		Add<DebugMenu>(null, "DebugMenu");
		Add<BannerUnity>(null, "BannerUnity");
		Add<BannerChartboost>(null, "BannerChartboost");
		Add<BannerVungle>(null, "BannerVungle");

		// The player: the body, the dash collider and the feet.
		Control control = Add<Control>(null, "Control");
		control.player = Node(null, "player");
		control.player.tag = "Player";
		Add<SpriteRenderer>(control.player.transform, "graph").sprite = new Sprite { name = "player" };
		Node(control.player.transform, "dash", typeof(Collider2D)).tag = "PlayerBrick";
		Node(control.player.transform, "feet", typeof(Collider2D)).tag = "Jumper";
		GameObject picker = Node(control.player.transform, "picker", typeof(Collider2D));
		picker.tag = "Picker";
		picker.SetActive(false);
		Add<SpriteRenderer>(Add<Doppleganger>(null, "doppleganger").transform, "graph");

		// What falls: pooled under "Entities", and dropped by the spawner.
		Soul soul = Add<Soul>(prefabs, "demonsoul");
		soul.value = 1;
		Add<Soul>(prefabs, "goldensoul").value = 5;
		Add<Entity>(prefabs, "pinataingame");
		GameObject brickDestroy = Node(prefabs, "brick_destroy");
		Brick brick = Node(prefabs, "brick", typeof(SpriteRenderer), typeof(Brick)).GetComponent<Brick>();
		brick.destroy = brickDestroy;
		brick.normal = new Sprite { name = "brick" };
		brick.broken = new Sprite { name = "brick_broken" };
		BrickRotate chain = Add<BrickRotate>(prefabs, "chain");
		chain.destroy = Node(prefabs, "chain_destroy");
		for (int i = 1; i <= 18; i++)
		{
			Node(chain.transform, i.ToString(), typeof(Collider2D), typeof(BrickFireball));
		}
		Box box = Add<Box>(prefabs, "box");
		box.contents = new[] { "demonsoul", "goldensoul", "pet" };
		box.pet = Node(prefabs, "pet", typeof(Pet));
		Node(Add<Drop>(prefabs, "drop").transform, "trail", typeof(ParticleSystem));
		Pool pool = Add<Pool>(null, "Entities");
		pool.prefabs = Enumerable.Range(0, prefabs.childCount).Select(i => prefabs.GetChild(i).gameObject).ToArray();
		Spawner spawner = Add<Spawner>(null, "Spawner");
		spawner.transform.position = new Vector3(0f, 7.77f, 0f);
		spawner.soulPrefab = soul.gameObject;
		spawner.powersPrefab = new[] { box.gameObject };
		spawner.brickPrefab = brick.gameObject;

		// The menus.
		StoreGeneral store = Add<StoreGeneral>(null, "StoreGeneral");
		store.tutorial = Add<Tutorial>(null, "Tutorial");
		store.hud = Section<Section>("hud", true);
		store.menu = Section<Section>("menu");
		store.getReward = Section<Section>("getReward");
		store.daily = Section<Section>("daily");
		store.jackpot = Section<Jackpot>("jackpot");
		store.saveme = Section<SavemeMenu>("saveme");
		Texts(store.saveme.transform, "saveme_free/text2", "saveme1/price", "saveme2/price", "total_feather/text");
		store.buyRunes = Section<RunesPopup>("buyRunes");
		Node(store.buyRunes.transform, "veil");
		Node(store.buyRunes.transform, "panel");
		store.general = Section<General>("general");
		Node(store.general.transform, "back_button");
		store.home = Section<Home>("home");
		store.home.textColorsClear = new[] { Color.white, new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
		Node(store.home.transform, "rune", typeof(Collider2D), typeof(RuneTouchCollider)).GetComponent<RuneTouchCollider>().home = store.home;
		rateme = Section<RateMePopup>("rateme");
		store.pinata = Section<PinataSection>("pinata");
		store.pinata.pinata = Node(null, "pinataView", typeof(Camera));
		store.pinata.pinata.SetActive(false);
		Node(store.pinata.transform, "doubler");
		Node(store.pinata.transform, "confirm_button");
		Node(store.pinata.transform, "buy_button");
		store.challenges = Section<Challenges>("challenges");
		for (int i = 1; i <= 3; i++)
		{
			MissionRow(store.challenges.transform, "mission" + i);
		}

		// The store: the products, the skills, the boosts and the pets.
		store.store = Section<Section>("store");
		foreach (Purchases.Products product in Enum.GetValues(typeof(Purchases.Products)))
		{
			GameObject label = Node(store.store.transform, "products/" + product, typeof(ProductLabel));
			label.GetComponent<ProductLabel>().product = product;
			Texts(label.transform, "name", "description", "left", "temp/text");
			Node(label.transform, "check");
		}
		SkillList skills = Add<SkillList>(store.store.transform, "skills");
		skills.icons = Blank<Sprite>(4, "skill");
		for (int i = 0; i < 4; i++)
		{
			Transform button = Add<SkillButton>(skills.transform, "skill" + i).transform;
			button.GetComponent<SkillButton>().textColors = new[] { Color.white, Color.white, Color.black };
			Texts(button, "buy/text", "name", "description", "description_locked", "description_unlock");
			Node(button, "buy/rune");
			Node(button, "buy/star");
			Node(button, "confirm");
			Images(button, "avatar");
			for (int t = 0; t < 7; t++)
			{
				Images(button, "token" + t, "empty" + t);
			}
		}
		PetLabel pet = Node(prefabs, "petLabel", typeof(RectTransform), typeof(PetLabel)).GetComponent<PetLabel>();
		pet.GetComponent<RectTransform>().offsetMin = new Vector2(0f, -138f);
		Texts(pet.transform, "name", "temp/text");
		Images(pet.transform, "avatar", "avatar_back");
		Node(pet.transform, "collect");
		PetList pets = Add<PetList>(store.store.transform, "pets");
		pets.pet = pet.gameObject;
		pets.icons = Blank<Sprite>(8, "pet");

		powerups = Section<PowerupsSection>("powerups");
		powerups.icons = Blank<Sprite>(4, "boostIcon");
		powerups.avatars = Blank<Sprite>(4, "boostAvatar");
		foreach (string button in new[] { "buy1_button", "buy2_button", "confirm1_button", "confirm2_button" })
		{
			Node(powerups.transform, button);
		}
		Images(powerups.transform, "lock2", "lock3", "clear1", "clear2", "clear3", "icon1", "icon2", "icon3");
		PowerupLabel boost = Node(prefabs, "boostLabel", typeof(RectTransform), typeof(PowerupLabel)).GetComponent<PowerupLabel>();
		boost.textColors = new[] { Color.white, Color.white, Color.black, Color.black };
		Texts(boost.transform, "name", "description");
		Images(boost.transform, "avatar");
		Node(boost.transform, "use");
		Node(boost.transform, "check");
		Add<PowerupList>(powerups.transform, "powerups/container").label = boost.gameObject;

		// The results screen starts open, as in the scene, so that it registers itself.
		Results results = Section<Results>("results", true);
		results.tips = Blank<Sprite>(8, "tip");
		foreach (string button in new[] { "new_button", "back_button", "share_button", "upgrades_button" })
		{
			Node(results.transform, button);
		}
		Images(results.transform, "tipImage", "c/c/stats/new_record", "c/c/stats/shine");
		Texts(results.transform, "tip", "c/c/missions/text_level", "c/c/stats/score", "c/c/stats/distance", "c/c/stats/souls", "c/c/stats/combo", "c/c/stats/score_title");
		results.transform.Find("c").gameObject.AddComponent<ScrollRect>();
		for (int i = 1; i <= 3; i++)
		{
			MissionRow(results.transform, "c/c/missions/mission" + i);
		}
		Node(results.transform, "c/c/missions/stats");
		Node(results.transform, "c/c/missions/bar").GetComponent<RectTransform>().offsetMax = new Vector2(500f, 0f);
		foreach (string item in new[] { "challenges", "play_button", "distance_label", "souls_label", "combo_label", "doubler" })
		{
			Node(results.transform, "c/c/stats/" + item);
		}

		Engine.Load();
		Engine.Frames(1);
		results.Hide();
	}
}
