// The main menu and the hangar: one scene under both names, as MainMenu drives the Fitting camera.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static partial class Scenes
{
	static void BuildMenu()
	{
		// An empty marker at a world position, used for camera and ship positions.
		Transform Point(string name, float x, float y, float z)
		{
			Transform t = Obj(name).transform;
			t.position = new Vector3(x, y, z);
			return t;
		}
		// A 1280 by 720 canvas, active only when on is true; of the four panels only CanvasMain
		// starts shown.
		Canvas Panel(string name, bool on)
		{
			Canvas c = Ui<Canvas>(name, null);
			((RectTransform)c.transform).sizeDelta = new Vector2(1280, 720);
			c.gameObject.SetActive(on);
			return c;
		}
		// Options before LoadFPS, so a first start saves Options' High rather than LoadFPS' Low.
		var options = Add<Options>("Options");
		var global = Databases();
		// The icon database sits on the same object as the other databases and is shared with the
		// fitting tree below.
		var icons = global.gameObject.AddComponent<DatabaseIcons>();
		icons.defaultIcon = Sprite("DefaultIcon");
		options.console = global.console;

		var music = Add<KeepOnLoad>("Music");
		music.audio1 = music.gameObject.AddComponent<AudioSource>();
		music.audio1.clip = Clip("Music");
		music.audio1.loop = true;
		// The looping music starts as soon as the scene is built.
		music.audio1.Play();

		Canvas main = Panel("CanvasMain", true), fitC = Panel("CanvasFitting", false), opt = Panel("CanvasOptions", false), fin = Panel("CanvasFinish", false);
		Transform mt = main.transform, f = fitC.transform;
		// These option labels sit on the options panel, hidden until that panel is shown.
		options.textQual = Label("QualityText", opt.transform);
		options.textFPS = Label("FPSText", opt.transform);
		options.textControls = Label("ControlsText", opt.transform);

		var lt = Ui<LevelTransition>("Transition", null);
		lt.background = lt.gameObject.AddComponent<Image>();
		lt.background.color = Color.black;
		// One black, inactive transition, handed both to MainMenu as Ltmenu and to Fitting.
		lt.enableOnceOnly = true;
		lt.gameObject.SetActive(false);

		var menu = Add<MainMenu>("MainMenu");
		menu.canvasMain = main.gameObject;
		menu.canvasFitting = fitC.gameObject;
		menu.canvasOptions = opt.gameObject;
		menu.canvasFinish = fin.gameObject;
		menu.menuTitleText = Label("Title", mt, "Main Menu");
		menu.textExp = Label("FinishExp", fin.transform);
		menu.textKills = Label("FinishKills", fin.transform);
		menu.textDesc = Label("FinishDesc", fin.transform);
		menu.Ltmenu = lt;

		// The menu camera carries Fitting, its hand-held camera and shake; the tag makes it the
		// scene's Camera.main.
		GameObject cam = Obj("MainCamera", null, typeof(Camera), typeof(Fitting), typeof(HandHeldCam), typeof(CameraShake));
		cam.tag = "MainCamera";
		var fit = menu.fit = cam.GetComponent<Fitting>();
		fit.Cam = cam.GetComponent<HandHeldCam>();
		fit.camShake = cam.GetComponent<CameraShake>();
		// Shake strength is set but the shake stays disabled.
		fit.camShake.shake = 1f;
		fit.camShake.enabled = false;
		fit.inMain = true;
		fit.enabled = false; // StartPressed and FinishScreen enable it, after a slot is chosen
		fit.transition = lt;
		fit.cameraPosMain = Point("CameraPosMain", 0, 3, -20);
		fit.cameraPos1 = Point("CameraPos1", 0, 1, -10);
		fit.cameraPos2 = Point("CameraPos2", 4, 0, -3);
		// The camera starts at CameraPosMain, (0, 3, -20), the same spot as MenuCameraStart.
		cam.transform.position = fit.cameraPosMain.position;
		fit.shipPointUp = Point("ShipPointUp", 0, 0, 0);
		fit.shipPointDown = Point("ShipPointDown", 0, -5, 0);
		// Each ship model starts with its bob disabled, parked at ShipPointDown, 5 units below
		// ShipPointUp.
		GameObject Model(string name)
		{
			var bob = Add<ShipBob>(name);
			bob.enabled = false;
			bob.transform.position = fit.shipPointDown.position;
			return bob.gameObject;
		}
		fit.shipModelShade = Model("ModelShade");
		fit.shipModelFirefly = Model("ModelFireFly");
		fit.shipModelVanguard = Model("ModelVanguard");
		fit.Door1 = Add<Animation>("Door1");
		fit.Door2 = Add<Animation>("Door2");
		fit.fittingDummy = Obj("FittingDummy");
		// The dummy and the warp object start inactive, and the warp's forward move of 0.5 along z
		// starts disabled.
		fit.fittingDummy.SetActive(false);
		fit.warpMove = Add<SimpleMove>("Warp");
		fit.warpMove.moveDirection = new Vector3(0, 0, 0.5f);
		fit.warpMove.enabled = false;
		fit.warpPart = fit.warpMove.gameObject;
		fit.warpPart.SetActive(false);

		fit.buttonGreen = Sprite("ButtonGreen");
		fit.buttonForwards = Ui<Image>("NextButton", f);
		fit.buttonBackwards = Ui<Image>("PreviousButton", f);
		// Both swap buttons show the blue sprite, which is also kept as buttonBlue beside
		// buttonGreen.
		fit.buttonForwards.sprite = fit.buttonBackwards.sprite = fit.buttonBlue = Sprite("ButtonBlue");
		fit.shipSwapButtons = new[] { fit.buttonForwards.gameObject, fit.buttonBackwards.gameObject };
		// The fitting buttons here are bare RectTransforms with no Button component.
		fit.closeFittingButtonOb = Obj("FittingOpenButton", f, typeof(RectTransform));
		fit.closeFittingButton = (RectTransform)fit.closeFittingButtonOb.transform;
		fit.closeFittingbuttonLine = Obj("FittingOpenLine", f, typeof(RectTransform));
		fit.backToMainButton = Obj("BackToMainButton", f, typeof(RectTransform));
		fit.shipName = Label("ShipName", f);
		fit.shipDesc = Label("ShipDesc", f);
		fit.shipLevel = Label("ShipLevel", f);
		fit.shipExp = Label("ShipExp", f);
		fit.shipKills = Label("ShipKills", f);
		fit.shipBestWave = Label("ShipBestWave", f);
		fit.expSlider = Ui<Slider>("ExpSlider", f);
		fit.infoPanel = Hidden("InfoPanel", f);
		// BackToShips is a child of the hidden info panel, so it is hidden with it.
		fit.backToShips = Obj("BackToShips", fit.infoPanel.transform, typeof(RectTransform));
		// One anchor serves both Fitting and MainMenu; it is given the fitting canvas, the menu
		// camera and an offset of 2 units along x.
		var anchor = fit.anchorCurrentShip = menu.workd = Ui<WorldUIAnchor>("ShipAnchor", f);
		anchor.mainCanvas = fitC;
		anchor.mainCamera = cam.GetComponent<Camera>();
		anchor.offset = new Vector3(2, 0, 0);

		// The fitting tree: four slot buttons, their rows of item buttons, and the info panel.
		var tree = fit.fittingTreeScript = Hidden("FittingTree", f).AddComponent<FittingTree>();
		fit.fittingTree = tree.gameObject;
		Transform tt = tree.transform, info = fit.infoPanel.transform;
		tree.globalObjects = global;
		tree.icons = icons;
		tree.fitting = fit;
		// ButtonRow is both the template rect and the parent dummy.
		tree.templateRect = (RectTransform)(tree.parentdummy = Obj("ButtonRow", tt, typeof(RectTransform)).transform);
		RectTransform Slot(string name) { return (RectTransform)Obj(name, tt, typeof(RectTransform)).transform; }
		tree.buttonWeapons = Slot("WeaponsSlot");
		tree.buttonShields = Slot("ShieldsSlot");
		tree.buttonModules1 = Slot("Module1Slot");
		tree.buttonModules2 = Slot("Module2Slot");
		// Slot offsets step 100 along x, from -150 to 150, all at height 100.
		tree.offsetWeaps = new Vector2(-150, 100);
		tree.offsetShields = new Vector2(-50, 100);
		tree.offsetModule1 = new Vector2(50, 100);
		tree.offsetModule2 = new Vector2(150, 100);
		TextScalePopup Popup(string name, string text)
		{
			var p = Label(name, tt, text).gameObject.AddComponent<TextScalePopup>();
			p.rect = (RectTransform)p.transform;
			return p;
		}
		tree.textWeaps = Popup("WeaponsLabel", "Weapons");
		tree.textShield = Popup("ShieldsLabel", "Shields");
		tree.textMod1 = Popup("Module1Label", "Module 1");
		tree.textMod2 = Popup("Module2Label", "Module 2");
		tree.infoType = Label("InfoType", info);
		tree.infoName = Label("InfoName", info);
		tree.infoDesc = Label("InfoDesc", info);
		tree.infoIcon = Ui<Image>("InfoIcon", info);
		tree.blackout = Ui<Image>("Blackout", tt);
		tree.defaultFittingIcon = Sprite("FittingIcon");
		tree.iconTick = Sprite("Tick");
		// The item button is built at the root and marked a prefab for the tree, with an Icon
		// child and the colors grey, green and red.
		var button = Ui<Image>("FittingButton", null).gameObject.AddComponent<FittingTreeButton>();
		button.reckt = (RectTransform)button.transform;
		button.picture = button.GetComponent<Image>();
		button.icon = Ui<Image>("Icon", button.transform);
		button.Cnormal = Color.grey;
		button.Cequipped = Color.green;
		button.Chigh = Color.red;
		tree.fittingButtonPrefab = EngineHost.MarkPrefab(button.gameObject);

		// The profile slots, after MainMenu so they show the default profile it writes.
		MainMenuProfileButton Profile(int n)
		{
			var p = Ui<MainMenuProfileButton>("ProfileButton" + n, mt);
			p.slotNum = n;
			p.mainMenu = menu;
			p.buttonLabel = Label("ProfileLabel" + n, p.transform);
			return p;
		}
		MainMenuProfileButton p1 = Profile(1), p2 = Profile(2), p3 = Profile(3);
		// Delete acts on profile 2 and is tied to its button, p2.
		var delete = Ui<MainMenuDeleteProfile>("DeleteProfile", mt);
		delete.profile = 2;
		delete.button = p2;
		// Delete-all gets all three slot buttons.
		var deleteAll = Ui<MainMenuDeleteAllProfiles>("DeleteAllProfiles", mt);
		deleteAll.button1 = p1;
		deleteAll.button2 = p2;
		deleteAll.button3 = p3;
		// The new-profile object carries its own GlobalObjects and DatabaseShips, separate from
		// _SCENE_Databases, and edits slot 2 through p2.
		var create = Obj("NewProfile", mt, typeof(RectTransform), typeof(GlobalObjects), typeof(DatabaseShips), typeof(MainMenuNewProfile)).GetComponent<MainMenuNewProfile>();
		create.slot = 2;
		create.editingbutton = p2;
		// A second camera for the menu: its target and start are one marker at (0, 3, -20), with
		// MenuCameraShip at (0, 0, -6); it starts at that marker.
		var menuCam = Obj("MenuCamera", null, typeof(Camera), typeof(MainMenuCamera)).GetComponent<MainMenuCamera>();
		menuCam.camTarget = menuCam.startPos = Point("MenuCameraStart", 0, 3, -20).gameObject;
		menuCam.ship1 = Point("MenuCameraShip", 0, 0, -6).gameObject;
		menuCam.transform.position = menuCam.startPos.transform.position;
		// The open button gets that camera.
		Ui<MainMenuNewProfileOpen>("NewProfileOpen", mt).menuCam = menuCam;
	}
}
