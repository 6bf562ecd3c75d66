/*
 * Builds a menu scene in code: named panels hold child objects, each carrying one UI component,
 * and those components are wired into the fields of a MyMenuManager. The constructor must run
 * before Start, which sends "Start" to the manager. Press then turns a typed command into a
 * SendMessage call whose argument is an int, a bool, a string or the name field, after checking
 * whether its button may be tapped and turning any matching toggle. Show prints each active
 * panel's active children, then the global audio, quality and steering state. The panels list is
 * shared by Press, for button visibility, and by Show, for printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//The menu scene, made in code as Unity makes it from the scene file, and the taps a player sends to it
public class MenuScene {
	public readonly MyMenuManager menu;
	public readonly InputField nameInput;
	/// <summary>
	/// Every panel made by Panel, in the order made, so Show prints the top bar first.
	/// </summary>
	private readonly List<GameObject> panels = new List<GameObject>();
	//Buttons that the menu turns off or hides, by the command they send
	private readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	//Toggles that turn before they call the menu, by the method they call
	private readonly Dictionary<string, Toggle> toggles = new Dictionary<string, Toggle>();

	/// <summary>
	/// The camera is made first so that Camera.main, which Show reads for the music mute state, is
	/// this one; its AudioSource sits on the same object.
	/// </summary>
	public MenuScene() {
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		// The manager has a GameObject of its own, so SendMessage on menu.gameObject reaches only
		// it.
		menu = new GameObject("Menu").AddComponent<MyMenuManager>();

		GameObject top = Panel("Top bar");
		GameObject main = Panel("Main");
		GameObject settings = Panel("Settings");
		GameObject garage = Panel("Garage");
		GameObject stats = Panel("Stats");
		GameObject maps = Panel("Maps");
		GameObject popUp = Panel("Popup");
		GameObject nickname = Panel("Nickname");
		GameObject ad = Panel("Ad");
		GameObject loading = Panel("Loading");
		GameObject showroom = Panel("Showroom");
		// Every other panel starts active here; which of them stay shown is decided by the menu's
		// Start.
		loading.SetActive(false);

		// Two money texts, on the top bar and in the garage, which the tests expect to show the
		// same amount.
		menu.moneyTexts = new MyMenuManager.TopPanel { moneyText = new[] { Add<Text>(top, "money"), Add<Text>(garage, "money") } };
		menu.mainPanel = new MyMenuManager.MainPanel { mainPanelPrefab = main, usernametext = Add<Text>(main, "greeting") };
		menu.usernameWalltext = Add<Text>(main, "wallpaper");
		menu.settingsPanel = new MyMenuManager.SettingsPanel {
			settingPanelPrefab = settings, soundToggle = Add<Toggle>(settings, "sound"), musicToggle = Add<Toggle>(settings, "music"),
			qualityText = Add<Text>(settings, "quality"), diffText = Add<Text>(settings, "difficulty"),
			control1 = Add<Toggle>(settings, "control 1"), control2 = Add<Toggle>(settings, "control 2"), autoGas = Add<Toggle>(settings, "auto gas")
		};
		// Keyed by method name: for "Sound false", Press sets the toggle off before sending, so
		// the menu reads the toggle in the state a real tap would leave it.
		toggles["Sound"] = menu.settingsPanel.soundToggle;
		toggles["Music"] = menu.settingsPanel.musicToggle;
		toggles["AutoGas"] = menu.settingsPanel.autoGas;
		menu.upgradePanel = new MyMenuManager.UpgradePanel {
			upgradePanelPrefab = garage, nameText = Add<Text>(garage, "name"), priceText = Add<Text>(garage, "price"),
			lockImage = Child(garage, "lock"), buyButton = Add<Button>(garage, "buy").gameObject, nextButton = Add<Button>(garage, "next")
		};
		// buyButton is kept as a GameObject, so its Button is fetched back for the tap check.
		buttons["BuyCar"] = menu.upgradePanel.buyButton.GetComponent<Button>();
		buttons["NextCar"] = menu.upgradePanel.nextButton;
		menu.builtInCanvas = new MyMenuManager.BuiltInCanvas {
			adPanelPrefab = ad, statPanelPrefab = stats,
			powerSlider = Add<Slider>(stats, "power slider"), maxpowerSlider = Add<Slider>(stats, "power max slider"),
			powerButton = Add<Button>(stats, "power upgrade"), powertext = Add<Text>(stats, "power"), powerlvltext = Add<Text>(stats, "power level"),
			nitroSlider = Add<Slider>(stats, "nitro slider"), maxnitroSlider = Add<Slider>(stats, "nitro max slider"),
			nitroButton = Add<Button>(stats, "nitro upgrade"), nitrotext = Add<Text>(stats, "nitro"), nitrolvltext = Add<Text>(stats, "nitro level"),
			brakeSlider = Add<Slider>(stats, "brake slider"), maxbrakeSlider = Add<Slider>(stats, "brake max slider"),
			brakeButton = Add<Button>(stats, "brake upgrade"), braketext = Add<Text>(stats, "brake"), brakelvltext = Add<Text>(stats, "brake level")
		};

		//Four maps, each its own button with a select panel and a lock
		GameObject[] mapButtons = new GameObject[4], selectPanels = new GameObject[4], lockImages = new GameObject[4];
		for (int a = 0; a < 4; a++) {
			// The key is the whole command with its index, for example "SelectMap 1", because
			// Press looks buttons up by the full trimmed command.
			buttons["SelectMap " + a] = Add<Button>(maps, "map " + a);
			mapButtons[a] = buttons["SelectMap " + a].gameObject;
			selectPanels[a] = Child(maps, "map " + a + " selected");
			lockImages[a] = Child(maps, "map " + a + " lock");
		}
		menu.mapPanel = new MyMenuManager.MapPanel {
			mapPanelPrefab = maps, maps = mapButtons, selectpanels = selectPanels, lockImages = lockImages,
			lapText = Add<Text>(maps, "laps"), opponentText = Add<Text>(maps, "opponents"), raceButton = Add<Button>(maps, "race")
		};
		buttons["STARTRACE"] = menu.mapPanel.raceButton;
		menu.popUpPanel = new MyMenuManager.PopUpPanel {
			popUpPanelPrefab = popUp, titleText = Add<Text>(popUp, "title"),
			Yes = Add<Button>(popUp, "yes").gameObject, No = Add<Button>(popUp, "no").gameObject, Ok = Add<Button>(popUp, "ok").gameObject
		};
		// Only the yes answer is checked, so "PopUpAnswer 0" reaches the menu whatever the No and
		// Ok buttons show.
		buttons["PopUpAnswer 1"] = menu.popUpPanel.Yes.GetComponent<Button>();
		menu.usernamenPanel = nickname;
		menu.usernamePaneltext = Add<Text>(nickname, "hint");
		// The field is not handed to the menu; Press sends it as the argument of LockInput.
		nameInput = Add<InputField>(nickname, "name field");
		menu.loadingPanel = loading;

		//Cars with their start, min and max stats; the third starts off the 5-steps
		menu.carHolder = new MyMenuManager.CarHolder { cars = new[] {
			new MyMenuManager.MyCar("Falcon", 100, 50, 40) { prefab = Child(showroom, "Falcon"), price = 0, minPower = 100, maxPower = 120, minnitro = 50, maxnitro = 70, minbrake = 40, maxbrake = 60 },
			new MyMenuManager.MyCar("Viper", 110, 60, 45) { prefab = Child(showroom, "Viper"), price = 5000, minPower = 110, maxPower = 135, minnitro = 60, maxnitro = 80, minbrake = 45, maxbrake = 65 },
			new MyMenuManager.MyCar("Storm", 122, 72, 52) { prefab = Child(showroom, "Storm"), price = 12000, minPower = 120, maxPower = 140, minnitro = 70, maxnitro = 90, minbrake = 50, maxbrake = 70 }
		} };
		// Every car model starts hidden; the tests expect Start to show the saved current car.
		foreach (MyMenuManager.MyCar car in menu.carHolder.cars) {
			car.prefab.SetActive(false);
		}
	}
	/// <summary>
	/// Only objects made here are panels; Press and Show see nothing else as one.
	/// </summary>
	private GameObject Panel(string name) {
		GameObject panel = new GameObject(name);
		panels.Add(panel);
		return panel;
	}
	/// <summary>
	/// A child goes only into its parent's list, so a button counts as shown only when it sits
	/// directly on an active panel.
	/// </summary>
	private static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		parent.children.Add(child);
		return child;
	}
	/// <summary>
	/// Each child gets exactly one component, so Describe's GetComponent&lt;Component&gt; finds
	/// that one.
	/// </summary>
	private static T Add<T>(GameObject parent, string name) where T : Component, new() {
		return Child(parent, name).AddComponent<T>();
	}

	public void Start() {
		menu.gameObject.SendMessage("Start");
	}

	//Sends what a tap sends: a public method's name with its one argument (for LockInput the text typed in the
	//nickname field), or "Escape" for the back key held down for a frame
	public void Press(string command) {
		// Splits at the first space only, so "LockInput Ann Lee" gives the argument "Ann Lee" with
		// its inner space kept.
		command = command.Trim();
		string[] words = command.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : null;
		// With no argument, value stays null and SendMessage calls the method with no parameters.
		object value = arg;
		if (command == "Escape") {
			// The key is held for one Update call only and released, so later calls don't see it.
			Input.heldKeys.Add(KeyCode.Escape);
			menu.gameObject.SendMessage("Update");
			Input.heldKeys.Remove(KeyCode.Escape);
			return;
		}
		if (words[0] == "LockInput") {
			// The text is set before the field is sent, so the menu reads the typed name from it;
			// no argument gives an empty name.
			nameInput.text = arg ?? "";
			value = nameInput;
		} else if (int.TryParse(arg, out int number)) {
			value = number;
		} else if (bool.TryParse(arg, out bool on)) {
			value = on;
		}
		//A button takes a tap only when it is on and shown on a shown panel
		if (buttons.TryGetValue(command, out Button button) && !(button.interactable && button.gameObject.activeSelf && panels.Any(panel => panel.activeSelf && panel.children.Contains(button.gameObject)))) {
			Console.WriteLine(command + ": that button is off or hidden");
			return;
		}
		if (toggles.TryGetValue(words[0], out Toggle toggle) && value is bool) {
			toggle.isOn = (bool)value;
		}
		menu.gameObject.SendMessage(words[0], value);
	}

	//Prints what the player sees: each panel shown with what shows on it, then what the engine plays and sets
	public void Show() {
		// A panel with no active children would print "Top bar: ", which TrimEnd cuts to "Top
		// bar".
		foreach (GameObject panel in panels.Where(item => item.activeSelf)) {
			Console.WriteLine((panel.name + ": " + string.Join(", ", panel.children.Where(item => item.activeSelf).Select(Describe))).TrimEnd(' ', ':'));
		}
		// Volume, quality and steering are static, so they show whatever set them last, even from
		// an earlier scene in the same process.
		Console.WriteLine("Engine: volume " + AudioListener.volume + ", music " + (Camera.main.GetComponent<AudioSource>().mute ? "muted" : "playing")
			+ ", quality level " + QualitySettings.GetQualityLevel() + ", accelerometer steering " + (RCC_Settings.Instance.useAccelerometerForSteering ? "on" : "off"));
	}
	private static string Describe(GameObject item) {
		// The cases are distinct types; a child with no UI component, such as a lock image, prints
		// its name only.
		switch (item.GetComponent<Component>()) {
			case Text text:
				return item.name + " \"" + text.text + "\"";
			case Toggle toggle:
				return item.name + (toggle.isOn ? " on" : " off");
			case Slider slider:
				return item.name + " " + slider.value;
			case Button button:
				return item.name + (button.interactable ? "" : " (off)");
			case InputField field:
				return item.name + " [" + field.text + "]";
			default:
				return item.name;
		}
	}
}
