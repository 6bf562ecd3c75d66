/*
 * Runs a Unity main-menu scene: it switches between the main, settings, garage and map panels and
 * a yes/no popup, lets the player browse, buy and upgrade cars and buy maps from a money balance,
 * and keeps progress and settings in PlayerPrefs. Start activates Play Games, reports achievements
 * and best times once the player is signed in, loads the name, car and money, and then opens the
 * main panel. SwitchStatus is the hub, and some of its cases rebuild their view from PlayerPrefs
 * through CarSetup, MapSetup or SettingWarmUp. A purchase is staged by BuyCar or BuyMap in shared
 * fields that PopUpAnswer reads when the player confirms. STARTRACE saves the car, lap and
 * opponent choices and loads the race scene.
 */
using GooglePlayGames;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyMenuManager : MonoBehaviour {
	/// <summary>
	/// Panels for menu
	/// </summary>
	[Serializable]
	public class TopPanel {
		public Text[] moneyText;
	}
	/// <summary>
	/// Every Text in this array shows the balance; Start and UpdateMoney refresh them together.
	/// </summary>
	public TopPanel moneyTexts;
	[Serializable]
	public class MainPanel {
		public GameObject mainPanelPrefab;
		public Text usernametext;
	}
	public MainPanel mainPanel;
	[Serializable]
	public class SettingsPanel {
		public GameObject settingPanelPrefab;
		public Toggle soundToggle;
		public Toggle musicToggle;
		public Text qualityText;
		public Text diffText;
		public Toggle control1, control2, autoGas;
	}
	public SettingsPanel settingsPanel;
	[Serializable]
	public class UpgradePanel {
		public GameObject upgradePanelPrefab;
		public GameObject lockImage, buyButton;
		public Text priceText, nameText;
		public Button nextButton;
	}
	public UpgradePanel upgradePanel;
	[Serializable]
	public class MapPanel {
		public GameObject mapPanelPrefab;
		/// <summary>
		/// Parallel arrays indexed by map number: MapSetup loops over lockImages.Length and uses
		/// the same index into maps and ownedMaps.
		/// </summary>
		public GameObject[] maps, selectpanels, lockImages;
		public Text lapText, opponentText;
		public Button raceButton;
	}
	public MapPanel mapPanel;
	[Serializable]
	public class ShopPanel {
		public GameObject shopPanelPrefab;
	}
	[Serializable]
	public class PopUpPanel {
		public GameObject popUpPanelPrefab;
		public Text titleText;
		public GameObject Yes, No, Ok;
	}
	public PopUpPanel popUpPanel;
	[Serializable]
	public class BuiltInCanvas {
		public GameObject adPanelPrefab;
		public GameObject statPanelPrefab;
		public Slider powerSlider, maxpowerSlider;
		public Button powerButton;
		public Text powertext, powerlvltext;
		public Slider nitroSlider, maxnitroSlider;
		public Button nitroButton;
		public Text nitrotext, nitrolvltext;
		public Slider brakeSlider, maxbrakeSlider;
		public Button brakeButton;
		public Text braketext, brakelvltext;
	}
	/// <summary>
	/// Each stat has a slider for its current value, a second slider for its max, a level label and
	/// a "value / max" label.
	/// </summary>
	public BuiltInCanvas builtInCanvas;
	[Serializable]
	public class CarHolder {
		/// <summary>
		/// The array index is the car number used in PlayerPrefs keys such as "Car2" and "Car2pow".
		/// </summary>
		public MyCar[] cars;
	}
	public CarHolder carHolder;

	/// <summary>
	/// Last panel chosen by SwitchStatus; only cases 1, 2, 5 and 6 set it, so case 4 always lands
	/// on one of those.
	/// </summary>
	private int prevStatus = 1;
	/// <summary>
	/// Defaults until MapSetup loads the saved "Lap" and "Opponents" values; STARTRACE writes them
	/// back.
	/// </summary>
	private int lapnumber = 2;
	private int opponents = 2;
	private string username;
	private bool iambuyingCar;
	private bool iambuyingMap;
	/// <summary>
	/// Held as a negative number so it can be passed straight to UpdateMoney.
	/// </summary>
	private int iambuyingForThisPrice;
	private int mapToBuy;
	private int currentCar;
	private int money;
	/// <summary>
	/// Index 0 is always owned; the other entries come from whether a "CarN" key exists.
	/// </summary>
	private bool[] ownedCars;
	private bool[] ownedMaps;
	/// <summary>
	/// Set by SelectMap and turned into the scene name by STARTRACE.
	/// </summary>
	private int selectedMap;

	[Serializable]
	public class MyCar {
		public GameObject prefab;
		public string name;
		public int price;

		/// <summary>
		/// minX and maxX bound the upgrades. The shown level is (value - min) / 5 + 1, so min 50
		/// and power 65 give lv4.
		/// </summary>
		public int minPower;
		public int maxPower;public int power;

		public int nitro;public int minnitro;public int maxnitro;

		public int brake;public int minbrake;public int maxbrake;

		/// <summary>
		/// Sets only the name and the three current stats; price, prefab and the bounds keep their
		/// default values.
		/// </summary>
		public MyCar(string nam, int pow, int nit, int br) {
			name = nam;
			power = pow;
			nitro = nit;
			brake = br;
		}
	}
	public GameObject usernamenPanel;
	public Text usernamePaneltext;
	public Text usernameWalltext;
	public GameObject loadingPanel;

	// Use this for initialization
	private void Start() {
		// Activates Play Games as the backend for Social, before Social.localUser is used below.
		PlayGamesPlatform.Activate();


		//If not authenticated try to authenticate
		if (!Social.localUser.authenticated) {
			// Sign-in finishes later, so the reports run from this callback and only when sign-in
			// succeeds.
			Social.localUser.Authenticate((bool success) => {
				//Sign-in ends later, so check for achievements and leaderboards once signed in
				if (success) {
					CheckAchievement();
					CheckLeaderBoard();
				}
			});


		} else {
			//Check for achievements and leaderboards
			CheckAchievement();
			CheckLeaderBoard();
		}

		//Set the username and welcome text
		username = PlayerPrefs.GetString("username", "user");
		mainPanel.usernametext.text = "Hello " + username;
		//Set the wallpaper's name
		usernameWalltext.text = username;


		//Set panels
		SwitchStatus(1);
		// "user" is both the default and a sentinel, so a player who never saved a name gets the
		// nickname panel. It opens after SwitchStatus(1), which hides it.
		if (username == "user") {
			ChangeMyName();
		}

		//Load the current car and the owned cars
		currentCar = PlayerPrefs.GetInt("CurrentCar");
		// With no saved key, GetInt returns 0 and car 0 is shown; the other prefabs are left as
		// they are here.
		carHolder.cars[currentCar].prefab.SetActive(true);
		// Six entries, one per car index 0 to 5; a purchase writes "CarN", which makes HasKey
		// true.
		ownedCars = new bool[] { true, PlayerPrefs.HasKey("Car1"), PlayerPrefs.HasKey("Car2"), PlayerPrefs.HasKey("Car3"), PlayerPrefs.HasKey("Car4"), PlayerPrefs.HasKey("Car5") };

		// A first run with no saved balance starts with 1000.
		money = PlayerPrefs.GetInt("Money", 1000);
		foreach (var item in moneyTexts.moneyText) {
			// "C0" formats as currency with no decimals in the current culture; under en-US, 1000
			// shows as "$1,000".
			item.text = money.ToString("C0");
		}
	}

	private void Update() {
		// Escape only quits while the main panel is active, so other panels don't close the app.
		if (Input.GetKey(KeyCode.Escape) && mainPanel.mainPanelPrefab.activeSelf) {
			Application.Quit();
		}
	}

	/// <summary>
	/// num is signed: a negative value deducts. There is no lower bound here, so callers check the
	/// balance first. The new total is saved at once.
	/// </summary>
	private void UpdateMoney(int num) {
		//update the money
		money += num;
		foreach (var item in moneyTexts.moneyText) {
			item.text = money.ToString("C0");
		}

		//Save the data related to money
		PlayerPrefs.SetInt("Money", money);
	}


	public void NextCar() {
		// Wraps around: with six cars, the step after index 5 is 0.
		if (currentCar < carHolder.cars.Length - 1) {
			currentCar++;
		} else {
			currentCar = 0;
		}
		//Setup the car panel
		CarSetup();
	}
	public void PrevCar() {
		if (currentCar > 0) {
			currentCar--;
		} else {
			// Wraps backward: from index 0 it goes to the last car.
			currentCar = carHolder.cars.Length - 1;
		}
		//Setup the car panel
		CarSetup();
	}
	/// <summary>
	/// Rebuilds the garage for currentCar: it re-reads ownership, toggles lock and buy, loads saved
	/// stats, shows only this car's prefab and refreshes the stat UI.
	/// </summary>
	private void CarSetup() {
		ownedCars = new bool[] { true, PlayerPrefs.HasKey("Car1"), PlayerPrefs.HasKey("Car2"), PlayerPrefs.HasKey("Car3"), PlayerPrefs.HasKey("Car4"), PlayerPrefs.HasKey("Car5") };

		//Setup the purchase buttons
		if (ownedCars[currentCar]) {
			upgradePanel.lockImage.SetActive(false);
			upgradePanel.buyButton.SetActive(false);
			// The next button works only on an owned car; a locked car leaves only the buy button.
			upgradePanel.nextButton.interactable = true;

			//Check for data related to upgrades
			if (PlayerPrefs.HasKey("Car" + currentCar + "pow")) {
				carHolder.cars[currentCar].power = PlayerPrefs.GetInt("Car" + currentCar + "pow");
			}
			if (PlayerPrefs.HasKey("Car" + currentCar + "nit")) {
				carHolder.cars[currentCar].nitro = PlayerPrefs.GetInt("Car" + currentCar + "nit");
			}
			if (PlayerPrefs.HasKey("Car" + currentCar + "bra")) {
				carHolder.cars[currentCar].brake = PlayerPrefs.GetInt("Car" + currentCar + "bra");
			}
		} else {
			upgradePanel.lockImage.SetActive(true);
			upgradePanel.buyButton.SetActive(true);
			upgradePanel.nextButton.interactable = false;
		}
		// Hide every prefab first so only the selected car stays visible.
		foreach (var item in carHolder.cars) {
			item.prefab.SetActive(false);
		}
		carHolder.cars[currentCar].prefab.SetActive(true);

		//Sets the car name and price
		upgradePanel.nameText.text = carHolder.cars[currentCar].name;
		upgradePanel.priceText.text = carHolder.cars[currentCar].price.ToString("C0");

		builtInCanvas.powerSlider.value = carHolder.cars[currentCar].power;
		builtInCanvas.maxpowerSlider.value = carHolder.cars[currentCar].maxPower;
		// Integer division: power 72 with minPower 60 gives 12 / 5 = 2, plus 1, so "lv3".
		builtInCanvas.powerlvltext.text = "lv" + (((carHolder.cars[currentCar].power - carHolder.cars[currentCar].minPower) / 5) +1).ToString();


		builtInCanvas.nitroSlider.value = carHolder.cars[currentCar].nitro;
		builtInCanvas.maxnitroSlider.value = carHolder.cars[currentCar].maxnitro;
		builtInCanvas.nitrolvltext.text = "lv" + (((carHolder.cars[currentCar].nitro - carHolder.cars[currentCar].minnitro) / 5) + 1).ToString();

		builtInCanvas.brakeSlider.value = carHolder.cars[currentCar].brake;
		builtInCanvas.maxbrakeSlider.value = carHolder.cars[currentCar].maxbrake;
		builtInCanvas.brakelvltext.text = "lv" + (((carHolder.cars[currentCar].brake - carHolder.cars[currentCar].minbrake) / 5) + 1).ToString();

		builtInCanvas.powertext.text = carHolder.cars[currentCar].power.ToString() + " / " + carHolder.cars[currentCar].maxPower;
		builtInCanvas.nitrotext.text = carHolder.cars[currentCar].nitro.ToString() + " / " + carHolder.cars[currentCar].maxnitro;
		builtInCanvas.braketext.text = carHolder.cars[currentCar].brake.ToString() + " / " + carHolder.cars[currentCar].maxbrake;

	}
	/// <summary>
	/// num 1 upgrades power, 2 nitro and 3 brake; any other value only refreshes the UI. A failed
	/// check returns before the refresh.
	/// </summary>
	public void UpgradeCar(int num) 
	{
		switch (num) {
			case 1:
				// Each upgrade costs a flat 3000 and adds 5 points, and only while that stays within
				// the max.
				if (money >= 3000 && carHolder.cars[currentCar].power + 5 <= carHolder.cars[currentCar].maxPower && ownedCars[currentCar]) {
					carHolder.cars[currentCar].power += 5;
					// Saved right away so CarSetup loads the upgraded value next time.
					PlayerPrefs.SetInt("Car" + currentCar + "pow", carHolder.cars[currentCar].power);
					UpdateMoney(-3000);
				} else {
					return;
				} break;
			case 2:
				if (money >= 3000 && carHolder.cars[currentCar].nitro + 5 <= carHolder.cars[currentCar].maxnitro && ownedCars[currentCar]) {
					carHolder.cars[currentCar].nitro += 5;
					PlayerPrefs.SetInt("Car" + currentCar + "nit", carHolder.cars[currentCar].nitro);
					UpdateMoney(-3000);
				} else {
					return;
				} break;
			case 3:
				if (money >= 3000 && carHolder.cars[currentCar].brake + 5 <= carHolder.cars[currentCar].maxbrake && ownedCars[currentCar]) {
					carHolder.cars[currentCar].brake += 5;
					PlayerPrefs.SetInt("Car" + currentCar + "bra", carHolder.cars[currentCar].brake);
					UpdateMoney(-3000);
				} else {
					return;
				} break;
			default:
				 break;
		}

		// Same refresh as the end of CarSetup, so the sliders and labels show the new value.
		builtInCanvas.powerSlider.value = carHolder.cars[currentCar].power;
		builtInCanvas.maxpowerSlider.value = carHolder.cars[currentCar].maxPower;
		builtInCanvas.powerlvltext.text = "lv" + (((carHolder.cars[currentCar].power - carHolder.cars[currentCar].minPower) / 5) + 1).ToString();


		builtInCanvas.nitroSlider.value = carHolder.cars[currentCar].nitro;
		builtInCanvas.maxnitroSlider.value = carHolder.cars[currentCar].maxnitro;
		builtInCanvas.nitrolvltext.text = "lv" + (((carHolder.cars[currentCar].nitro - carHolder.cars[currentCar].minnitro) / 5) + 1).ToString();

		builtInCanvas.brakeSlider.value = carHolder.cars[currentCar].brake;
		builtInCanvas.maxbrakeSlider.value = carHolder.cars[currentCar].maxbrake;
		builtInCanvas.brakelvltext.text = "lv" + (((carHolder.cars[currentCar].brake - carHolder.cars[currentCar].minbrake) / 5) + 1).ToString();

		builtInCanvas.powertext.text = carHolder.cars[currentCar].power.ToString() + " / " + carHolder.cars[currentCar].maxPower;
		builtInCanvas.nitrotext.text = carHolder.cars[currentCar].nitro.ToString() + " / " + carHolder.cars[currentCar].maxnitro;
		builtInCanvas.braketext.text = carHolder.cars[currentCar].brake.ToString() + " / " + carHolder.cars[currentCar].maxbrake;
	}

	/// <summary>
	/// Map related
	/// </summary>
	//Map Setup
	private void MapSetup() {
		//Setup variables
		ownedMaps = new bool[] { true, PlayerPrefs.HasKey("Map1"), PlayerPrefs.HasKey("Map2"), PlayerPrefs.HasKey("Map3") };

		//Reset the selection and lock the maps not owned
		mapPanel.raceButton.interactable = false;
		// Clear any earlier selection; the race button stays off until SelectMap runs.
		foreach (var item in mapPanel.selectpanels) {
			item.SetActive(false);
		}
		// ownedMaps has four entries, so at most four maps can be checked. A locked map's button
		// can't be pressed.
		for (int a = 0; a < mapPanel.lockImages.Length; a++) {
			if (ownedMaps[a]) {
				mapPanel.lockImages[a].SetActive(false);
				mapPanel.maps[a].GetComponentInChildren<Button>().interactable = true;
			} else {
				mapPanel.lockImages[a].SetActive(true);
				mapPanel.maps[a].GetComponentInChildren<Button>().interactable = false;
			}
		}
		// Restores the last race settings, with 2 as the default for each.
		lapnumber = PlayerPrefs.GetInt("Lap", 2);
		opponents = PlayerPrefs.GetInt("Opponents", 2);
		mapPanel.lapText.text = lapnumber.ToString();
		mapPanel.opponentText.text = opponents.ToString();
	}
	//On map selection
	public void SelectMap(int num) {
		//Check map's buttons and the chosen one
		foreach (var item in mapPanel.selectpanels) {
			item.SetActive(false);
		}
		// num indexes selectpanels, so it must be a valid map index. Picking a map is what enables
		// the race button.
		mapPanel.selectpanels[num].SetActive(true);
		mapPanel.raceButton.interactable = true;
		selectedMap = num;
	}
	/// <summary>
	/// 0 lowers and 1 raises, clamped to 1..3; other values only refresh the label. The value is
	/// saved only by STARTRACE.
	/// </summary>
	public void ChangeLapNumber(int num) {
		//Change the lap number between 1 and 3
		if (num == 0) {
			if (lapnumber > 1) { lapnumber--; }
		} else if (num == 1) {
			if (lapnumber < 3) { lapnumber++; }
		}
		

		//Update the panel
		mapPanel.lapText.text = lapnumber.ToString();
	}
	/// <summary>
	/// Same scheme as the lap count: 0 lowers, 1 raises, clamped to 1..3.
	/// </summary>
	public void ChangeOpponentsNumber(int num) {
		//Change the opponents number between 1 and 3
		if (num == 0) {
			if (opponents > 1) { opponents--; }
		} else if (num == 1) {
			if (opponents < 3) { opponents++; }
		}


		//Update the panel
		mapPanel.opponentText.text = opponents.ToString();
	}

	/// <summary>
	/// Opens the popup in yes/no mode for the car on display.
	/// </summary>
	public void BuyCar() {
		popUpPanel.Yes.SetActive(true);
		popUpPanel.No.SetActive(true);
		popUpPanel.Ok.SetActive(false);
		popUpPanel.popUpPanelPrefab.SetActive(true);
		// Prices are kept as negative numbers so PopUpAnswer can pass them straight to UpdateMoney
		// as a deduction. For example, a 5000 car is stored as -5000. The prompt shows it positive.
		iambuyingForThisPrice = carHolder.cars[currentCar].price * -1;
		iambuyingCar = true;
		iambuyingMap = false;
		popUpPanel.titleText.text = "Would you like to buy this car for " + (iambuyingForThisPrice * -1).ToString("C0") + " ?";
	}
	/// <summary>
	/// Every map costs a flat 15000. The flags are set so PopUpAnswer takes the map branch.
	/// </summary>
	public void BuyMap(int num) {
		popUpPanel.Yes.SetActive(true);
		popUpPanel.No.SetActive(true);
		popUpPanel.Ok.SetActive(false);
		popUpPanel.popUpPanelPrefab.SetActive(true);
		mapToBuy = num;
		iambuyingForThisPrice = -15000;
		iambuyingCar = false;
		iambuyingMap = true;
		popUpPanel.titleText.text = "Would you like to buy this map for " + (iambuyingForThisPrice * -1).ToString("C0") + " ?";

	}
	/// <summary>
	/// 0 closes the popup; 1 confirms the staged purchase; other values do nothing. Example: a
	/// balance of 12000 against a price of -15000 fails 12000 &gt;= 15000, so the popup switches to
	/// the not-enough-money message.
	/// </summary>
	public void PopUpAnswer(int num) {
		//if is asking to buy a car
		if (num == 0) {
			//tapped no - close popup
			popUpPanel.popUpPanelPrefab.SetActive(false);
		} else if (num == 1) {
			//if it has enough money
			if (money >= iambuyingForThisPrice * -1) {
				//if you wanna buy a car
				if (iambuyingCar) {
					//buying the car and add the default upgrade PlayerPrefs
					PlayerPrefs.SetInt("Car" + currentCar, 1);
					// Writes the car's starting stats so CarSetup's HasKey checks find them from
					// now on.
					CreateDefaultPlayerPrefs();
					UpdateMoney(iambuyingForThisPrice);
					// Case 4 goes back to prevStatus, and that case closes the popup and reruns
					// CarSetup or MapSetup, so the bought item shows as unlocked.
					SwitchStatus(4);
				} else if (iambuyingMap) {
					PlayerPrefs.SetInt("Map" + mapToBuy, 1);
					UpdateMoney(iambuyingForThisPrice);
					SwitchStatus(4);
				}
			} else {
				// Swap to a single Ok button and leave the popup open with the message.
				popUpPanel.Yes.SetActive(false);
				popUpPanel.No.SetActive(false);
				popUpPanel.Ok.SetActive(true);
				popUpPanel.titleText.text = "You dont have enough $";
			}
		}
	}
	/// <summary>
	/// Saves the current power, nitro and brake under this car's upgrade keys.
	/// </summary>
	private void CreateDefaultPlayerPrefs() {
		//Stores the player prefs data related to upgrades
		PlayerPrefs.SetInt("Car" + currentCar + "pow", carHolder.cars[currentCar].power);
		PlayerPrefs.SetInt("Car" + currentCar + "nit", carHolder.cars[currentCar].nitro);
		PlayerPrefs.SetInt("Car" + currentCar + "bra", carHolder.cars[currentCar].brake);
	}

	/// <summary>
	/// Main buttons and panel related
	/// </summary>

	//Start the selected race
	public void STARTRACE() {
		//TurnOn the loading Panel
		AudioListener.volume = 0;
		// Mutes all audio and shows the loading panel before the scene load.
		loadingPanel.SetActive(true);

		//Set variables in Player prefs
		PlayerPrefs.SetInt("CurrentCar", currentCar);
		PlayerPrefs.SetInt("Lap", lapnumber);
		PlayerPrefs.SetInt("Opponents", opponents);
		Ads.GetInstance().ShowInterstitialFirst();

		//Load scene Game0/1/2
		SceneManager.LoadScene("Game" + selectedMap);
	}

	//Username custom panel's related
	//Lock the username and save
	public void LockInput(InputField input) {
		// Accepts 3 to 9 characters inclusive: "ab" is refused and "abcdefghi" is accepted. An
		// accepted name updates both labels, is saved and closes the panel.
		if (input.text.Length >= 3 && input.text.Length <= 9) {
			username = input.text;
			mainPanel.usernametext.text = "Hello " + username;
			usernameWalltext.text = username;
			PlayerPrefs.SetString("username", username);
			usernamenPanel.SetActive(false);
		} else if (input.text.Length < 3) {
			usernamePaneltext.text = "minimum 3 characters required";
		} else if (input.text.Length > 9) {
			usernamePaneltext.text = "maximum 9 characters enabled";
		}
	}
	/// <summary>
	/// Opens the nickname panel with its default prompt; LockInput closes it on a valid name.
	/// </summary>
	public void ChangeMyName() {
		//Open username's bar
		usernamePaneltext.text = "Choose a nickname";
		usernamenPanel.SetActive(true);
	}

	//Switch customPanels
	public void SwitchStatus(int num) {
		// 1 main, 2 settings, 3 hides the four panels without changing prevStatus, 4 back to
		// prevStatus, 5 garage, 6 maps; other values do nothing.
		switch (num) {
			case 1:
				//main prefab, setting warm up and prevstatus
				mainPanel.mainPanelPrefab.SetActive(true);
				settingsPanel.settingPanelPrefab.SetActive(false);
				upgradePanel.upgradePanelPrefab.SetActive(false);
				mapPanel.mapPanelPrefab.SetActive(false);
				popUpPanel.popUpPanelPrefab.SetActive(false);
				// Only cases 1 and 5 change the ad and stat panels; the other cases leave them as
				// they were.
				builtInCanvas.adPanelPrefab.SetActive(true);
				usernamenPanel.SetActive(false);
				builtInCanvas.statPanelPrefab.SetActive(false);

				// Reapplies the saved sound, music, quality, difficulty and control settings each
				// time the main panel opens, including from Start.
				SettingWarmUp();
				prevStatus = num;
				break;
			case 2:
				mainPanel.mainPanelPrefab.SetActive(false);
				settingsPanel.settingPanelPrefab.SetActive(true);
				upgradePanel.upgradePanelPrefab.SetActive(false);
				mapPanel.mapPanelPrefab.SetActive(false);
				popUpPanel.popUpPanelPrefab.SetActive(false);

				prevStatus = num;
				break;
			case 3:
				mainPanel.mainPanelPrefab.SetActive(false);
				settingsPanel.settingPanelPrefab.SetActive(false);
				upgradePanel.upgradePanelPrefab.SetActive(false);
				mapPanel.mapPanelPrefab.SetActive(false);
				popUpPanel.popUpPanelPrefab.SetActive(false);
				break;
			case 4:
				// Safe from looping, since prevStatus only ever holds 1, 2, 5 or 6.
				SwitchStatus(prevStatus);
				break;
			case 5:
				mainPanel.mainPanelPrefab.SetActive(false);
				settingsPanel.settingPanelPrefab.SetActive(false);
				upgradePanel.upgradePanelPrefab.SetActive(true);
				mapPanel.mapPanelPrefab.SetActive(false);
				popUpPanel.popUpPanelPrefab.SetActive(false);
				builtInCanvas.adPanelPrefab.SetActive(false);
				builtInCanvas.statPanelPrefab.SetActive(true);

				CarSetup();
				prevStatus = num;
				break;
			case 6:
				// Builds the lock state and loads the lap and opponent counts before the panel is
				// shown.
				MapSetup();
				mainPanel.mainPanelPrefab.SetActive(false);
				settingsPanel.settingPanelPrefab.SetActive(false);
				upgradePanel.upgradePanelPrefab.SetActive(false);
				mapPanel.mapPanelPrefab.SetActive(true);
				popUpPanel.popUpPanelPrefab.SetActive(false);

				// Preselects map 0, which MapSetup leaves unlocked, so the race button is on right
				// away.
				SelectMap(0);
				prevStatus = num;
				break;

			default:
				break;
		}
	}

	//Settings variables Checking and actions on change related
	private void SettingWarmUp() {
		//Sounds
		if (PlayerPrefs.GetInt("Sound", 1) == 0) {
			// Sound off sets the global listener volume to 0; the default of 1 means on.
			settingsPanel.soundToggle.isOn = false;
			AudioListener.volume = 0;
		} else {
			settingsPanel.soundToggle.isOn = true;
			AudioListener.volume = 1;
		}
		// OST
		if (PlayerPrefs.GetInt("Music", 1) == 0) {
			settingsPanel.musicToggle.isOn = false;
			// Music is the AudioSource on the main camera; it is muted rather than stopped.
			Camera.main.GetComponent<AudioSource>().mute = true;
		} else {
			settingsPanel.musicToggle.isOn = true;
			Camera.main.GetComponent<AudioSource>().mute = false;
		}
		//Quality
		if (PlayerPrefs.GetInt("Quality", 1) == 1) {
			settingsPanel.qualityText.text = "Simple";
			// Stored values 1 to 4 map to quality levels 0 to 3; any other value leaves the label
			// and the level unchanged.
			QualitySettings.SetQualityLevel(0);
		} else if (PlayerPrefs.GetInt("Quality", 1) == 2) {
			settingsPanel.qualityText.text = "Medium";
			QualitySettings.SetQualityLevel(1);
		} else if (PlayerPrefs.GetInt("Quality", 1) == 3) {
			settingsPanel.qualityText.text = "High";
			QualitySettings.SetQualityLevel(2);
		} else if (PlayerPrefs.GetInt("Quality", 1) == 4) {
			settingsPanel.qualityText.text = "Fantastic";
			QualitySettings.SetQualityLevel(3);
		}
		//Difficulty
		if (PlayerPrefs.GetInt("Diff", 1) == 1) {
			// Difficulty is only shown and stored here; this class doesn't apply it.
			settingsPanel.diffText.text = "Easy";
		} else if (PlayerPrefs.GetInt("Diff", 1) == 2) {
			settingsPanel.diffText.text = "Medium";
		} else if (PlayerPrefs.GetInt("Diff", 1) == 3) {
			settingsPanel.diffText.text = "Hard";
		} else if (PlayerPrefs.GetInt("Diff", 1) == 4) {
			settingsPanel.diffText.text = "Pro";
		}
		//Control Setting
		if (PlayerPrefs.GetInt("Control", 1) == 1) {
			settingsPanel.control1.isOn = true;
			settingsPanel.control2.isOn = false;
			// "Control" 1 means no accelerometer steering; any other stored value turns it on.
			RCC_Settings.Instance.useAccelerometerForSteering = false;
		} else {
			settingsPanel.control1.isOn = false;
			settingsPanel.control2.isOn = true;
			RCC_Settings.Instance.useAccelerometerForSteering = true;
		}
		//Auto Gas
		if (PlayerPrefs.GetInt("AutoGas", 0) == 0) {
			// AutoGas is only shown and stored here.
			settingsPanel.autoGas.isOn = false;
		} else {
			settingsPanel.autoGas.isOn = true;
		}
		
	}
	/// <summary>
	/// AudioListener.volume is global, so this mutes or restores every sound in the scene.
	/// </summary>
	public void Sound(bool toggle) {
		if (toggle) {
			PlayerPrefs.SetInt("Sound", 1);
			AudioListener.volume = 1;
		} else {
			PlayerPrefs.SetInt("Sound", 0);
			AudioListener.volume = 0;
		}
	}
	/// <summary>
	/// Saves the choice and mutes or unmutes the main camera's AudioSource.
	/// </summary>
	public void Music(bool toggle) {
		if (toggle) {
			PlayerPrefs.SetInt("Music", 1);
			Camera.main.GetComponent<AudioSource>().mute = false;
		} else {
			PlayerPrefs.SetInt("Music", 0);
			Camera.main.GetComponent<AudioSource>().mute = true;
		}
	}
	/// <summary>
	/// Steps by the label text shown: the stored value is one more than the quality level. At
	/// "Fantastic" nothing changes.
	/// </summary>
	public void NextQualityText() {
		if (settingsPanel.qualityText.text == "Simple") {
			settingsPanel.qualityText.text = "Medium";
			PlayerPrefs.SetInt("Quality", 2);
			QualitySettings.SetQualityLevel(1);
		} else if (settingsPanel.qualityText.text == "Medium") {
			settingsPanel.qualityText.text = "High";
			PlayerPrefs.SetInt("Quality", 3);
			QualitySettings.SetQualityLevel(2);
		} else if (settingsPanel.qualityText.text == "High") {
			settingsPanel.qualityText.text = "Fantastic";
			QualitySettings.SetQualityLevel(3);
			PlayerPrefs.SetInt("Quality", 4);
		}
	}
	/// <summary>
	/// The reverse of NextQualityText; at "Simple" nothing changes.
	/// </summary>
	public void PrevQualityText() {
		if (settingsPanel.qualityText.text == "Medium") {
			settingsPanel.qualityText.text = "Simple";
			PlayerPrefs.SetInt("Quality", 1);
			QualitySettings.SetQualityLevel(0);
			Debug.Log("Quality : 1");
		} else if (settingsPanel.qualityText.text == "High") {
			settingsPanel.qualityText.text = "Medium";
			PlayerPrefs.SetInt("Quality", 2);
			QualitySettings.SetQualityLevel(1);
			Debug.Log("Quality : 2");
		} else if (settingsPanel.qualityText.text == "Fantastic") {
			settingsPanel.qualityText.text = "High";
			PlayerPrefs.SetInt("Quality", 3);
			QualitySettings.SetQualityLevel(2);
			Debug.Log("Quality : 3");
		}
	}
	/// <summary>
	/// Steps Easy → Medium → Hard → Pro by the label text and stores 1 to 4; at "Pro" nothing
	/// changes.
	/// </summary>
	public void NextDiffText() {
		if (settingsPanel.diffText.text == "Easy") {
			settingsPanel.diffText.text = "Medium";
			PlayerPrefs.SetInt("Diff", 2);
		} else if (settingsPanel.diffText.text == "Medium") {
			settingsPanel.diffText.text = "Hard";
			PlayerPrefs.SetInt("Diff", 3);
		} else if (settingsPanel.diffText.text == "Hard") {
			settingsPanel.diffText.text = "Pro";
			PlayerPrefs.SetInt("Diff", 4);
		}
	}
	/// <summary>
	/// The reverse of NextDiffText; at "Easy" nothing changes.
	/// </summary>
	public void PrevDiffText() {
		if (settingsPanel.diffText.text == "Medium") {
			settingsPanel.diffText.text = "Easy";
			PlayerPrefs.SetInt("Diff", 1);
		} else if (settingsPanel.diffText.text == "Hard") {
			settingsPanel.diffText.text = "Medium";
			PlayerPrefs.SetInt("Diff", 2);
			Debug.Log("Diff : 2");
		} else if (settingsPanel.diffText.text == "Pro") {
			settingsPanel.diffText.text = "Hard";
			PlayerPrefs.SetInt("Diff", 3);
		}
	}
	/// <summary>
	/// Keeps the two control toggles exclusive by hand and saves the choice as 1.
	/// </summary>
	public void SelectControl1() {
		settingsPanel.control1.isOn = true;
		settingsPanel.control2.isOn = false;
		PlayerPrefs.SetInt("Control", 1);
		RCC_Settings.Instance.useAccelerometerForSteering = false;
	}
	/// <summary>
	/// The accelerometer option, saved as 2.
	/// </summary>
	public void SelectControl2() {
		settingsPanel.control1.isOn = false;
		settingsPanel.control2.isOn = true;
		PlayerPrefs.SetInt("Control", 2);
		RCC_Settings.Instance.useAccelerometerForSteering = true;
	}
	/// <summary>
	/// Stores 1 or 0 for the auto gas toggle.
	/// </summary>
	public void AutoGas(bool toggle) {
		if (toggle) {
			PlayerPrefs.SetInt("AutoGas", 1);
		} else {
			PlayerPrefs.SetInt("AutoGas", 0);
		}
	}

	/// <summary>
	/// Achievement and leaderboards
	/// </summary>
	public void ShowLeaderboards() {
		// Opens the platform's built-in leaderboard UI.
		Social.ShowLeaderboardUI();
	}
	public void ShowAchievements() {
		// Opens the platform's built-in achievements UI.
		Social.ShowAchievementsUI();
	}
	/// <summary>
	/// Reports 100% progress for each map with a "MapNWon" key, and a fifth achievement when all
	/// four keys exist. The results are ignored because the callbacks are empty.
	/// </summary>
	private void CheckAchievement() {
		//Check for the maps the player won and report the achievements
		if (Social.localUser.authenticated) {
			if (PlayerPrefs.HasKey("Map1Won")) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100, (bool success) => {
				});
			}
			if (PlayerPrefs.HasKey("Map2Won")) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100, (bool success) => {
				});
			}
			if (PlayerPrefs.HasKey("Map3Won")) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100, (bool success) => {
				});
			}
			if (PlayerPrefs.HasKey("Map4Won")) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100, (bool success) => {
				});
			}
			if (PlayerPrefs.HasKey("Map4Won") && PlayerPrefs.HasKey("Map3Won") && PlayerPrefs.HasKey("Map2Won") && PlayerPrefs.HasKey("Map1Won")) {
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100, (bool success) => {
				});
			}
		}
	}
	/// <summary>
	/// Scores go up as whole milliseconds: 83.456 s becomes 83456. A stored 0, the default, means
	/// no time yet, so nothing is sent.
	/// </summary>
	private void CheckLeaderBoard() {
		//Report the best time of each race scene
		if (Social.localUser.authenticated) {
			if (PlayerPrefs.GetFloat("BestTimeFloatGame0", 0) > 0) {
				Social.ReportScore((long)(PlayerPrefs.GetFloat("BestTimeFloatGame0") * 1000), "YOUR_LEADERBOARD_ID_GAME0", (bool success) => {
				});
			}
			if (PlayerPrefs.GetFloat("BestTimeFloatGame1", 0) > 0) {
				Social.ReportScore((long)(PlayerPrefs.GetFloat("BestTimeFloatGame1") * 1000), "YOUR_LEADERBOARD_ID_GAME1", (bool success) => {
				});
			}
			if (PlayerPrefs.GetFloat("BestTimeFloatGame2", 0) > 0) {
				Social.ReportScore((long)(PlayerPrefs.GetFloat("BestTimeFloatGame2") * 1000), "YOUR_LEADERBOARD_ID_GAME2", (bool success) => {
				});
			}
			if (PlayerPrefs.GetFloat("BestTimeFloatGame3", 0) > 0) {
				Social.ReportScore((long)(PlayerPrefs.GetFloat("BestTimeFloatGame3") * 1000), "YOUR_LEADERBOARD_ID_GAME3", (bool success) => {
				});
			}
		}
	}
}
