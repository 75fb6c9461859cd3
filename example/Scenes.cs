// Builds each scene's objects in code, as the editor would have laid them out, and wires the scripts' fields
// and buttons. There is no art: sprites are blank placeholders named after what they show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;

/// <summary>
/// Each builder creates its objects with Obj and Add, which register them with Host at once, and
/// then fills the script's public fields with them. Most buttons are named after the handler they
/// call, so a typed "tap X" in Program names the handler directly.
/// </summary>
public static class Scenes
{
	/// <summary>Forgets every object, points the save data at dataFolder (null: $GAME_DATA or the default) and starts at `load`.</summary>
	public static void Boot(string dataFolder)
	{
		// The keys are the scene names that SceneManager.LoadScene passes to Host, so "main"
		// builds the level select and "main2" the stage select. Register writes through a
		// dictionary indexer, so a second Boot replaces the same entries instead of failing on
		// duplicates.
		Host.Register("load", Load);
		Host.Register("title", Title);
		Host.Register("menu", Menu);
		Host.Register("main", Levels);
		Host.Register("main2", Stages);
		Host.Register("game", Game);
		Host.Register("roulette", Roulette);
		Host.Register("puzzle", Puzzle);
		Host.Register("shop", Shop);
		Host.Register("complete", Complete);
		// Reset only queues the scene, so no builder runs until the next Host.Frame.
		Host.Reset(dataFolder, "load");
		Host.Frame();  // load reads the save data and asks for the title
		// The second frame builds the title scene that load queued, so Boot returns with the title
		// on screen.
		Host.Frame();
	}

	/// <summary>
	/// A null parent leaves the object as a root, and Host.Roots is where Program's printout
	/// starts.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent?.transform);
		return obj;
	}

	/// <summary>
	/// Every component gets an object of its own, so each button or label can be found in the
	/// printout by the name given here.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	static Text Label(string name, GameObject parent = null) => Add<Text>(name, parent);

	/// <summary>
	/// Program's tap invokes onClick only while the button is enabled and interactable, so a script
	/// can turn a button off through those two flags.
	/// </summary>
	static GameObject Btn(string name, Action click, GameObject parent = null)
	{
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(click);
		return button.gameObject;
	}

	/// <summary>
	/// The buttons become children of the panel, so SetActive(false) on the panel takes them out of
	/// the printout as well, because Collect stops at an inactive object.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, params (string name, Action click)[] buttons)
	{
		GameObject panel = Obj(name, parent);
		foreach (var b in buttons) Btn(b.name, b.click, panel);
		return panel;
	}

	/// <summary>
	/// Program prints this name in brackets, for example "[pt1]", which lets tests tell sprites
	/// apart.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static GameObject Picture(string name, string sprite, GameObject parent = null)
	{
		Image image = Add<Image>(name, parent);
		// An image with no sprite adds nothing to its line, so back1 is left out of the printout
		// unless it has shown children.
		image.sprite = sprite == null ? null : Art(sprite);
		return image.gameObject;
	}

	/// <summary>
	/// The picture leaves Host.objects here, so it is neither printed nor updated, and the scripts
	/// work only with copies made by Instantiate.
	/// </summary>
	static GameObject Prefab(string name, string sprite = null) => Host.Prefab(Picture(name, sprite));

	/// <summary>
	/// The banner and NendScript share one object, so NendScript's GetComponent finds the banner.
	/// </summary>
	static void Nend() => Obj("Nend").AddComponent<NendAdBanner>().gameObject.AddComponent<NendScript>();

	static void Load()
	{
		Add<StageScript>("Stage");
		// Both AudioSources sit on one object. GetComponent returns the first one added, and
		// GetComponents returns both in order.
		GameObject sound = Obj("Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundScript>();
		Add<AdMobScript>("AdMob");
		Add<LoadScript>("Load");
	}

	static void Title()
	{
		TitleScript t = Add<TitleScript>("Title");
		Btn("Screen_Click", t.Screen_Click);
		Btn("Link1_Click", t.Link1_Click);
		Btn("Link2_Click", t.Link2_Click);
		Btn("Link3_Click", t.Link3_Click);
		Btn("PrivacyClick", t.PrivacyClick);
	}

	static void Menu()
	{
		MenuScript m = Add<MenuScript>("Menu");
		ShareScript share = m.gameObject.AddComponent<ShareScript>();
		m.clearText = Label("clearText");
		m.coinText = Label("coinText");
		Btn("GameClick", m.GameClick);
		Btn("PazzleClick", m.PazzleClick);
		Btn("ShopClick", m.ShopClick);
		Btn("CompClick", m.CompClick);
		Btn("ShareClick", share.ShareClick);
	}

	/// <summary>What the level and stage selects share: their texts, panel prefabs and Content.</summary>
	static void List(GameObject parent, out Text clearText, out Text coinText, out GameObject pnlPref_1, out GameObject pnlPref_2, out GameObject pnlPref_3)
	{
		// Both labels are roots here, outside Content and the Scroll object.
		clearText = Label("clearText");
		coinText = Label("coinText");
		pnlPref_1 = PanelPrefab("playable");
		pnlPref_2 = PanelPrefab("cleared");
		pnlPref_3 = PanelPrefab("locked");
		// The tag lets the scripts find the list's parent with GameObject.FindWithTag, which skips
		// inactive objects. With a null parent, as in Levels, Content is a root.
		Add<VerticalLayoutGroup>("Content", parent).gameObject.tag = "Content";
	}

	static GameObject PanelPrefab(string name)
	{
		GameObject panel = Obj(name);
		// Each panel prefab carries a 200 high LayoutElement, a Button and a Text, so copies
		// placed in Content print as tappable buttons with a caption.
		panel.AddComponent<LayoutElement>().preferredHeight = 200f;
		panel.AddComponent<Button>();
		panel.AddComponent<Text>();
		return Host.Prefab(panel);
	}

	static void Levels()
	{
		MainScript m = Add<MainScript>("Main");
		// out arguments can target the script's fields directly because they are fields and not
		// properties.
		List(null, out m.clearText, out m.coinText, out m.pnlPref_1, out m.pnlPref_2, out m.pnlPref_3);
		Btn("BackClick", m.BackClick);
	}

	static void Stages()
	{
		Main2Script m = Add<Main2Script>("Main2");
		ScrollRect scroll = Add<ScrollRect>("Scroll");
		// The Scroll tag lets Main2Script find its ScrollRect. Program prints the ScrollRect's
		// verticalNormalizedPosition, which starts at 1.
		scroll.gameObject.tag = "Scroll";
		List(scroll.gameObject, out m.clearText, out m.coinText, out m.pnlPref_1, out m.pnlPref_2, out m.pnlPref_3);
		Btn("BackClick", m.BackClick);
	}

	static void Game()
	{
		Nend();
		GameScript g = Add<GameScript>("Game");
		GameObject canvas = g.canvas = Obj("Canvas");
		g.back1 = Picture("back1", null, canvas);
		g.itemPrefab = Prefab("item");
		g.chkPrefab = Prefab("check");
		g.pt1Prefab = Prefab("pt1", "pt1");
		g.pt2Prefab = Prefab("pt2", "pt2");
		// The array keeps this order, so index 0 is "circle" and index 4 is "cross".
		g.chkSprites = new[] { "circle", "life", "box", "checked", "cross" }.Select(Art).ToArray();
		g.stageText = Label("stageText", canvas);
		g.timeText = Label("timeText", canvas);
		g.stPanel = Obj("stPanel", canvas);
		g.stText = Label("stText", g.stPanel);
		g.okPanel = Panel("okPanel", canvas, ("OK_PanelClick_1", g.OK_PanelClick_1), ("OK_PanelClick_2", g.OK_PanelClick_2));
		g.coinText = Label("coinText", g.okPanel);
		g.nextText = Label("nextText", g.okPanel);
		g.ngPanel = Panel("ngPanel", canvas, ("NG_PanelClick_1", g.NG_PanelClick_1));
		// coinBtn calls NG_PanelClick_2 but is kept in its own field, apart from the ngPanel's
		// other button, so the script can treat it separately.
		g.coinBtn = Btn("coinBtn", g.NG_PanelClick_2, g.ngPanel);
		g.backNormal = Btn("backNormal", g.BackClick, canvas);
	}

	static void Roulette()
	{
		RouletteScript r = Add<RouletteScript>("Roulette");
		r.roulette = Picture("roulette", "roulette");
		r.coinText = Label("coinText");
		r.telopText = Label("telopText");
		r.shotBtn = Btn("shotBtn", r.Shot_Click);
		r.okPanel = Panel("okPanel", null, ("OK_PanelClick_1", r.OK_PanelClick_1));
		r.ngPanel = Panel("ngPanel", null, ("NG_PanelClick_1", r.NG_PanelClick_1));
		r.endPanel = Panel("endPanel", null, ("OK_PanelClick_2", r.OK_PanelClick_2));
	}

	static void Puzzle()
	{
		PuzzleScript p = Add<PuzzleScript>("Puzzle");
		GameObject canvas = p.canvas = Obj("Canvas");
		p.piecePrefab = Prefab("piece");
		// 160 sprites, piece0 to piece159, one for each Puzzle0 to Puzzle159 entry in the save
		// data.
		p.pieceSprites = Enumerable.Range(0, 160).Select(i => Art("piece" + i)).ToArray();
		p.lockSprite = Art("lock");
		p.coinText = Label("coinText", canvas);
		p.buyPanel = Panel("buyPanel", canvas, ("NgClick", p.NgClick));
		p.priceText = Label("priceText", p.buyPanel);
		p.buyBtn = Btn("buyBtn", p.OkClick, p.buyPanel);
		p.cmpPanel = Panel("cmpPanel", canvas, ("CmpClick", p.CmpClick));
		Btn("BackClick", p.BackClick, canvas);
	}

	static void Shop()
	{
		ShopScript s = Add<ShopScript>("Shop");
		s.coinText = Label("coinText");
		// Each purchase handler runs only if Store.Buy reports the product paid. In this build
		// that happens only after a test sets Store.Paid.
		Btn("Shop1", () => Store.Buy("coin_pack_1", s.Shop1_PurchaseOK));
		Btn("Shop2", () => Store.Buy("coin_pack_2", s.Shop2_PurchaseOK));
		Btn("Shop3", () => Store.Buy("coin_pack_3", s.Shop3_PurchaseOK));
		Btn("BackClick", s.BackClick);
	}

	static void Complete()
	{
		Nend();
		CompleteScript c = Add<CompleteScript>("Complete");
		c.inPanel = Panel("inPanel", null, ("PassCheck", c.PassCheck));
		c.pass1 = Label("pass1", c.inPanel);
		c.pass2 = Label("pass2", c.inPanel);
		c.pass3 = Label("pass3", c.inPanel);
		c.pass4 = Label("pass4", c.inPanel);
		c.bouFly1 = Picture("bouFly1", "stick man");
		// With a Rigidbody, Program prints bouFly1's velocity once it is non-zero.
		c.bouFly1.AddComponent<Rigidbody>();
		c.ngPanel = Panel("ngPanel", null, ("NG_Click", c.NG_Click));
		c.okPanel = Panel("okPanel", null, ("OK_Click", c.OK_Click));
		Btn("Comp_Click", c.Comp_Click);
		Btn("BackClick", c.BackClick);
	}
}
