/*
 * Each test clears saved values and captures console output in its constructor, then builds a
 * fresh MenuScene with Open, which sends "Start" and then the given commands through Press just as
 * the example does. Assertions read the manager's fields, PlayerPrefs, engine globals, and either
 * the Play Games report list or the captured output. PlayerPrefs, AudioListener, QualitySettings
 * and Social.Active are static, so a second Open in the same test starts from whatever the first
 * one saved. The settings and nickname tests rely on that.
 */
using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

//The stand-ins keep static state, so the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//The menu's jobs, in the example's scene, tapped as the example taps it
public class MenuTests {
	/// <summary>
	/// Catches the lines that Ads, SceneManager, Application.Quit and Play Games print, so tests
	/// can assert on substrings.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	private MenuScene scene;

	public MenuTests() {
		PlayerPrefs.DeleteAll();
		// Fixes the culture, so money strings such as "$5,000" compare the same on any machine.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// xUnit makes a new instance for each test, so output holds only this test's lines.
		Console.SetOut(output);
	}
	//Opens the menu with what is saved, then taps the commands
	private MyMenuManager Open(params string[] commands) {
		// Kept in a field so a test can send more commands after Open returns.
		scene = new MenuScene();
		scene.Start();
		foreach (string command in commands) {
			scene.Press(command);
		}
		return scene.menu;
	}
	private static string[] Reported() {
		// The report list lives on the active platform object, which this cast expects to be a
		// PlayGamesPlatform.
		return ((PlayGamesPlatform)Social.Active).reported.ToArray();
	}

	[Fact]
	public void StartShowsWhatIsSaved() {
		PlayerPrefs.SetString("username", "Ann");
		PlayerPrefs.SetInt("Money", 5000);
		PlayerPrefs.SetInt("CurrentCar", 1);
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Quality", 3);
		MyMenuManager menu = Open();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("Hello Ann", menu.mainPanel.usernametext.text);
		Assert.Equal("Ann", menu.usernameWalltext.text);
		Assert.False(menu.usernamenPanel.activeSelf);
		Assert.True(menu.mainPanel.mainPanelPrefab.activeSelf && menu.builtInCanvas.adPanelPrefab.activeSelf);
		Assert.False(menu.settingsPanel.settingPanelPrefab.activeSelf || menu.upgradePanel.upgradePanelPrefab.activeSelf || menu.mapPanel.mapPanelPrefab.activeSelf || menu.popUpPanel.popUpPanelPrefab.activeSelf || menu.builtInCanvas.statPanelPrefab.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(menu.settingsPanel.soundToggle.isOn);
		Assert.Equal("High", menu.settingsPanel.qualityText.text);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.True(menu.carHolder.cars[1].prefab.activeSelf);
		Assert.All(menu.moneyTexts.moneyText, text => Assert.Equal("$5,000", text.text));
	}

	[Fact]
	public void NewPlayerIsAskedForANickname() {
		MyMenuManager menu = Open();
		Assert.Equal("Hello user", menu.mainPanel.usernametext.text);
		Assert.True(menu.usernamenPanel.activeSelf);
		Assert.Equal("Choose a nickname", menu.usernamePaneltext.text);
		Assert.Equal("$1,000", menu.moneyTexts.moneyText[0].text);
	}

	[Fact]
	public void StartReportsWinsAndBestTimes() {
		foreach (string key in new[] { "Map1Won", "Map2Won", "Map3Won", "Map4Won" }) {
			PlayerPrefs.SetInt(key, 1);
		}
		PlayerPrefs.SetFloat("BestTimeFloatGame0", 83.4567f);
		Open();
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_1 100", "YOUR_ACHIEVEMENT_ID_2 100", "YOUR_ACHIEVEMENT_ID_3 100", "YOUR_ACHIEVEMENT_ID_4 100", "YOUR_ACHIEVEMENT_ID_5 100", "YOUR_LEADERBOARD_ID_GAME0 83456" }, Reported());
	}

	[Fact]
	public void FifthAchievementNeedsAllFourWinsAndAZeroTimeIsNotReported() {
		PlayerPrefs.SetInt("Map1Won", 1);
		PlayerPrefs.SetInt("Map3Won", 1);
		PlayerPrefs.SetInt("Map4Won", 1);
		PlayerPrefs.SetFloat("BestTimeFloatGame1", 0);
		Open();
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_1 100", "YOUR_ACHIEVEMENT_ID_3 100", "YOUR_ACHIEVEMENT_ID_4 100" }, Reported());
	}

	[Fact]
	public void ShowsAchievementsAndLeaderboards() {
		Open("ShowAchievements", "ShowLeaderboards");
		Assert.Contains("achievements UI opened", output.ToString());
		Assert.Contains("leaderboards UI opened", output.ToString());
	}

	[Fact]
	public void NicknameIsSavedAndShown() {
		MyMenuManager menu = Open("ChangeMyName", "LockInput Ann");
		Assert.Equal("Ann", PlayerPrefs.GetString("username"));
		Assert.Equal("Hello Ann", menu.mainPanel.usernametext.text);
		Assert.Equal("Ann", menu.usernameWalltext.text);
		Assert.False(menu.usernamenPanel.activeSelf);
	}

	[Fact]
	public void NicknameOfTwoOrTenCharactersKeepsThePanelOpen() {
		MyMenuManager menu = Open("LockInput Al");
		Assert.Equal("minimum 3 characters required", menu.usernamePaneltext.text);
		Assert.True(menu.usernamenPanel.activeSelf);
		menu = Open("LockInput Annabelle1");
		Assert.Equal("maximum 9 characters enabled", menu.usernamePaneltext.text);
		Assert.True(menu.usernamenPanel.activeSelf);
		Assert.False(PlayerPrefs.HasKey("username"));
	}

	[Fact]
	public void SwitchesPanels() {
		MyMenuManager menu = Open("SwitchStatus 2");
		Assert.True(menu.settingsPanel.settingPanelPrefab.activeSelf);
		Assert.False(menu.mainPanel.mainPanelPrefab.activeSelf);
		scene.Press("SwitchStatus 5");
		Assert.True(menu.upgradePanel.upgradePanelPrefab.activeSelf && menu.builtInCanvas.statPanelPrefab.activeSelf);
		Assert.False(menu.settingsPanel.settingPanelPrefab.activeSelf || menu.builtInCanvas.adPanelPrefab.activeSelf);
		scene.Press("SwitchStatus 6");
		Assert.True(menu.mapPanel.mapPanelPrefab.activeSelf);
		Assert.False(menu.upgradePanel.upgradePanelPrefab.activeSelf);
		scene.Press("SwitchStatus 3");
		Assert.False(menu.mapPanel.mapPanelPrefab.activeSelf || menu.mainPanel.mainPanelPrefab.activeSelf);
		scene.Press("SwitchStatus 1");
		Assert.True(menu.mainPanel.mainPanelPrefab.activeSelf);
	}

	[Fact]
	public void BackReturnsToTheLastPanel() {
		MyMenuManager menu = Open("SwitchStatus 5", "SwitchStatus 3", "SwitchStatus 4");
		Assert.True(menu.upgradePanel.upgradePanelPrefab.activeSelf);
	}

	[Fact]
	public void BrowsesTheGarage() {
		MyMenuManager menu = Open("SwitchStatus 5", "NextCar");
		Assert.Equal("Viper", menu.upgradePanel.nameText.text);
		Assert.Equal("$5,000", menu.upgradePanel.priceText.text);
		Assert.Equal("110 / 135", menu.builtInCanvas.powertext.text);
		Assert.Equal(110, menu.builtInCanvas.powerSlider.value);
		Assert.Equal(135, menu.builtInCanvas.maxpowerSlider.value);
		Assert.Equal("lv1", menu.builtInCanvas.nitrolvltext.text);
		Assert.Equal("45 / 65", menu.builtInCanvas.braketext.text);
		Assert.True(menu.upgradePanel.lockImage.activeSelf && menu.upgradePanel.buyButton.activeSelf);
		Assert.False(menu.upgradePanel.nextButton.interactable);
		Assert.True(menu.carHolder.cars[1].prefab.activeSelf);
		Assert.False(menu.carHolder.cars[0].prefab.activeSelf);
	}

	[Fact]
	public void PrevCarWrapsToTheLastCar() {
		MyMenuManager menu = Open("SwitchStatus 5", "PrevCar");
		Assert.Equal("Storm", menu.upgradePanel.nameText.text);
		menu = Open("SwitchStatus 5", "PrevCar", "PrevCar", "PrevCar");
		Assert.Equal("Falcon", menu.upgradePanel.nameText.text);
		Assert.False(menu.upgradePanel.lockImage.activeSelf);
	}

	[Fact]
	public void UpgradesAStatForMoney() {
		PlayerPrefs.SetInt("Money", 10000);
		MyMenuManager menu = Open("SwitchStatus 5", "UpgradeCar 2");
		Assert.Equal(55, PlayerPrefs.GetInt("Car0nit"));
		Assert.Equal("55 / 70", menu.builtInCanvas.nitrotext.text);
		Assert.Equal("lv2", menu.builtInCanvas.nitrolvltext.text);
		Assert.Equal(7000, PlayerPrefs.GetInt("Money"));
		Assert.Equal("$7,000", menu.moneyTexts.moneyText[1].text);
	}

	[Fact]
	public void UpgradeIsRefusedWithoutMoneyAtTheMaxAndOnAnUnownedCar() {
		Open("SwitchStatus 5", "UpgradeCar 1");
		Assert.False(PlayerPrefs.HasKey("Car0pow"));
		PlayerPrefs.SetInt("Money", 100000);
		PlayerPrefs.SetInt("Car0bra", 60);
		Open("SwitchStatus 5", "UpgradeCar 3");
		Assert.Equal(60, PlayerPrefs.GetInt("Car0bra"));
		Open("SwitchStatus 5", "NextCar", "UpgradeCar 1");
		Assert.False(PlayerPrefs.HasKey("Car1pow"));
		Assert.Equal(100000, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void UpgradeStopsBeforeTheMaxOffTheFiveSteps() {
		PlayerPrefs.SetInt("Money", 100000);
		PlayerPrefs.SetInt("Car2", 1);
		MyMenuManager menu = Open("SwitchStatus 5", "PrevCar", "UpgradeCar 1", "UpgradeCar 1", "UpgradeCar 1", "UpgradeCar 1");
		Assert.Equal("137 / 140", menu.builtInCanvas.powertext.text);
		Assert.Equal(100000 - 3 * 3000, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void BuysACar() {
		PlayerPrefs.SetInt("Money", 8000);
		MyMenuManager menu = Open("SwitchStatus 5", "NextCar", "BuyCar");
		Assert.Equal("Would you like to buy this car for $5,000 ?", menu.popUpPanel.titleText.text);
		scene.Press("PopUpAnswer 1");
		Assert.True(PlayerPrefs.HasKey("Car1"));
		Assert.Equal(110, PlayerPrefs.GetInt("Car1pow"));
		Assert.Equal(3000, PlayerPrefs.GetInt("Money"));
		Assert.False(menu.popUpPanel.popUpPanelPrefab.activeSelf);
		Assert.True(menu.upgradePanel.upgradePanelPrefab.activeSelf);
		Assert.False(menu.upgradePanel.lockImage.activeSelf);
	}

	[Fact]
	public void BuyingWithoutEnoughMoneyOffersOkAndNoCloses() {
		MyMenuManager menu = Open("SwitchStatus 5", "NextCar", "BuyCar", "PopUpAnswer 1");
		Assert.Equal("You dont have enough $", menu.popUpPanel.titleText.text);
		Assert.True(menu.popUpPanel.Ok.activeSelf);
		Assert.False(menu.popUpPanel.Yes.activeSelf || menu.popUpPanel.No.activeSelf);
		Assert.False(PlayerPrefs.HasKey("Car1"));
		scene.Press("PopUpAnswer 0");
		Assert.False(menu.popUpPanel.popUpPanelPrefab.activeSelf);
		Assert.Equal(1000, PlayerPrefs.GetInt("Money", 1000));
	}

	[Fact]
	public void BuysAMap() {
		PlayerPrefs.SetInt("Money", 20000);
		MyMenuManager menu = Open("SwitchStatus 6", "BuyMap 2");
		Assert.Equal("Would you like to buy this map for $15,000 ?", menu.popUpPanel.titleText.text);
		scene.Press("PopUpAnswer 1");
		Assert.True(PlayerPrefs.HasKey("Map2"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Money"));
		Assert.False(menu.mapPanel.lockImages[2].activeSelf);
		Assert.True(menu.mapPanel.mapPanelPrefab.activeSelf);
	}

	[Fact]
	public void SetsUpARaceWithinOneToThree() {
		PlayerPrefs.SetInt("Map1", 1);
		PlayerPrefs.SetInt("Lap", 3);
		PlayerPrefs.SetInt("Opponents", 1);
		MyMenuManager menu = Open("SwitchStatus 6");
		Assert.Equal("3", menu.mapPanel.lapText.text);
		Assert.Equal("1", menu.mapPanel.opponentText.text);
		Assert.True(menu.mapPanel.maps[1].GetComponentInChildren<UnityEngine.UI.Button>().interactable);
		Assert.True(menu.mapPanel.lockImages[2].activeSelf);
		Assert.False(menu.mapPanel.maps[2].GetComponentInChildren<UnityEngine.UI.Button>().interactable);
		Assert.True(menu.mapPanel.selectpanels[0].activeSelf && menu.mapPanel.raceButton.interactable);
		menu = Open("SwitchStatus 6", "ChangeLapNumber 1", "ChangeOpponentsNumber 0", "SelectMap 1");
		Assert.Equal("3", menu.mapPanel.lapText.text);
		Assert.Equal("1", menu.mapPanel.opponentText.text);
		Assert.True(menu.mapPanel.selectpanels[1].activeSelf);
		menu = Open("SwitchStatus 6", "ChangeLapNumber 0", "ChangeLapNumber 0", "ChangeLapNumber 0", "ChangeOpponentsNumber 1", "ChangeOpponentsNumber 1", "ChangeOpponentsNumber 1");
		Assert.Equal("1", menu.mapPanel.lapText.text);
		Assert.Equal("3", menu.mapPanel.opponentText.text);
	}

	[Fact]
	public void StartsTheRace() {
		PlayerPrefs.SetInt("Map1", 1);
		PlayerPrefs.SetInt("Car1", 1);
		MyMenuManager menu = Open("SwitchStatus 5", "NextCar", "SwitchStatus 6", "SelectMap 1", "ChangeLapNumber 1", "STARTRACE");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(menu.loadingPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
		Assert.Equal(3, PlayerPrefs.GetInt("Lap"));
		Assert.Equal(2, PlayerPrefs.GetInt("Opponents"));
		Assert.Contains("[Unity Ads] Show(video)", output.ToString());
		Assert.Contains("LoadScene(Game1)", output.ToString());
	}

	[Fact]
	public void ChangesTheSettingsAndReadsThemBack() {
		MyMenuManager menu = Open("SwitchStatus 2", "Sound false", "Music false", "NextQualityText", "NextDiffText", "SelectControl2", "AutoGas true");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
		menu = Open();
		Assert.False(menu.settingsPanel.soundToggle.isOn || menu.settingsPanel.musicToggle.isOn || menu.settingsPanel.control1.isOn);
		Assert.Equal("Medium", menu.settingsPanel.qualityText.text);
		Assert.Equal("Medium", menu.settingsPanel.diffText.text);
		Assert.True(menu.settingsPanel.control2.isOn && menu.settingsPanel.autoGas.isOn);
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void QualityAndDifficultyStopAtTheirEnds() {
		MyMenuManager menu = Open("PrevQualityText", "PrevDiffText");
		Assert.Equal("Simple", menu.settingsPanel.qualityText.text);
		Assert.Equal("Easy", menu.settingsPanel.diffText.text);
		menu = Open("NextQualityText", "NextQualityText", "NextQualityText", "NextQualityText", "NextDiffText", "NextDiffText", "NextDiffText", "NextDiffText");
		Assert.Equal("Fantastic", menu.settingsPanel.qualityText.text);
		Assert.Equal(4, PlayerPrefs.GetInt("Quality"));
		Assert.Equal("Pro", menu.settingsPanel.diffText.text);
		Assert.Equal(4, PlayerPrefs.GetInt("Diff"));
	}

	[Fact]
	public void EscapeQuitsOnlyFromTheMainPanel() {
		Open("SwitchStatus 2", "Escape");
		Assert.DoesNotContain("Application.Quit", output.ToString());
		Open("Escape");
		Assert.Contains("Application.Quit", output.ToString());
	}
}
