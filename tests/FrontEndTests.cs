/*
 * Tests the front end: the loading screen, the main menu controller and the remove-ads shop. Each
 * test builds the scene's objects by hand, calls the button handlers directly, then checks the
 * objects, the PlayerPrefs values and the static recorders the handlers change: last ad placement,
 * last analytics screen, opened URL and loaded level. Menu builds the menu scene and stores the
 * controller and the analytics component in fields. The tests read those fields afterwards, so
 * Menu must run before they are used.
 */
using TorlaRa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrontEndTests : SceneTest
{
	/// <summary>
	/// Set only by Menu. It stays null in the loading-screen test, which never builds the menu.
	/// </summary>
	MainMenuController menu;
	GoogleAnalyticsV4 analytics;

	/// <summary>The main menu scene: its controller with what its Start and buttons use.</summary>
	MainMenuController Menu(int levelsUnlocked)
	{
		// The unlocked count is written before any component exists, so it is already stored when
		// the first step runs the menu.
		PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
		analytics = Add<GoogleAnalyticsV4>("GAv4");
		menu = Add<MainMenuController>("MainMenu");
		menu.gameObject.AddComponent<AudioSource>();
		// Every level button starts non-interactable. A button found interactable after a step can
		// only have been switched on by the menu.
		menu.levelsButt = new[] { ButtonOff("L1").gameObject, ButtonOff("L2").gameObject, ButtonOff("L3").gameObject };
		menu.studentbutton = ButtonOff("Student").gameObject;
		menu.teacherbutton = ButtonOff("Teacher").gameObject;
		// The remove-ads button and loading screen start inactive. The tests read their active
		// state to see whether the menu offers ad removal or has started a load.
		menu.removeAdsButton = Inactive("RemoveAds");
		menu.loading = Inactive("Loading");
		menu.fadein = Add<EasyTween>("Fade").gameObject;
		return menu;
	}

	/// <summary>
	/// Reads the open flag of the panel's EasyTween. Every panel passed here is built with one.
	/// </summary>
	static bool Opened(GameObject panel) => panel.GetComponent<EasyTween>().opened;

	[Fact]
	public void LoadingScreenAsksForAnAdThenOpensTheMainMenu()
	{
		GameObject mainMenu = Inactive("MainMenu");
		var screen = Add<loading>("Loading");
		screen.Mainmenu = mainMenu;
		// The 4.1 run is past the ad request but short of the menu opening. The menu shows only
		// after the further 12.
		Host.Run(4.1f);
		Assert.Equal("MainMenu", AlternateAdCall.lastPlacement);
		Assert.False(mainMenu.activeSelf);
		Host.Run(12f);
		Assert.True(mainMenu.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
	}

	[Fact]
	public void NoAdIsAskedForOnceAdsAreRemoved()
	{
		// A ShowAds of 0 is what the shop writes after a paid removal, as
		// RemoveAdsChangesNothingUntilPaid shows.
		PlayerPrefs.SetInt("ShowAds", 0);
		Add<loading>("Loading").Mainmenu = Inactive("MainMenu");
		Host.Run(5f);
		Menu(0).PlayButton();
		// No placement is recorded by either the loading screen or PlayButton. PlayButton records
		// LevelSelection when ads are on.
		Assert.Null(AlternateAdCall.lastPlacement);
		Host.Step(0.02f);
		// With ads off, one step is enough for the menu to hide its remove-ads button.
		Assert.False(menu.removeAdsButton.activeSelf);
	}

	[Fact]
	public void MainMenuOpensWithUnlockedLevelsAndAnalytics()
	{
		Menu(2);
		Host.Step(0.02f);
		Assert.Equal("MainMenu", analytics.lastScreen);
		// Two unlocked levels give [true, true, false]. The first two level buttons are enabled
		// and the third stays off. The student button also stays off at this count.
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(menu.levelsButt, b => b.GetComponent<Button>().interactable));
		Assert.False(menu.studentbutton.GetComponent<Button>().interactable);
		Assert.True(menu.removeAdsButton.activeSelf);
	}

	[Fact]
	public void StudentAndTeacherOpenPastFiveAndTenLevels()
	{
		// Eleven buttons replace the three, so each of the 11 unlocked levels has a button. Eleven
		// is past both five and ten, so both character buttons open.
		Menu(11).levelsButt = new GameObject[11];
		for (int i = 0; i < 11; i++) menu.levelsButt[i] = ButtonOff("L" + i).gameObject;
		Host.Step(0.02f);
		Assert.True(menu.studentbutton.GetComponent<Button>().interactable);
		Assert.True(menu.teacherbutton.GetComponent<Button>().interactable);
	}

	[Fact]
	public void LevelPanelOpensAfterTheFadeAndGoesBackToCharacterSelect()
	{
		Menu(1);
		menu.chselect = Make("CharacterSelect");
		menu.ChPanel = new[] { Add<EasyTween>("ChPanel").gameObject };
		menu.PoliceSelect_Panel = Inactive("Police");
		menu.LSPanel_Police = new[] { Add<EasyTween>("PoliceTween").gameObject };
		var intro = Add<ActivateOnEnable>("Intro");
		intro.EasyTweenStart = Add<EasyTween>("IntroTween");
		menu.MMPanel = new[] { intro.gameObject };
		Host.Step(0.02f);

		// The click opens the character panel's tween at once. The police panel itself appears
		// only after the 0.6 run.
		menu.LevelSelectSPoliceClick();
		Assert.True(Opened(menu.ChPanel[0]));
		Assert.False(menu.PoliceSelect_Panel.activeSelf);
		Host.Run(0.6f);
		Assert.True(menu.PoliceSelect_Panel.activeSelf);
		Assert.True(Opened(menu.LSPanel_Police[0]));

		// Going back first closes the police level tween. The police panel is hidden and character
		// select shown only by the end of the 1.2 run.
		menu.BackToCharacterSelect();
		Assert.False(Opened(menu.LSPanel_Police[0]));
		Host.Run(1.2f);
		Assert.False(menu.PoliceSelect_Panel.activeSelf);
		Assert.True(menu.chselect.activeSelf);
		Assert.False(Opened(menu.ChPanel[0]));

		// BackToMM hides character select, and the intro's tween is open after 0.6.
		menu.BackToMM();
		Host.Run(0.6f);
		Assert.False(menu.chselect.activeSelf);
		Assert.True(intro.EasyTweenStart.opened);
	}

	[Fact]
	public void PlayButtonClicksAndAsksForAnAd()
	{
		// PlayButton plays the click from the AudioSource on the menu object and records the
		// LevelSelection placement.
		Menu(1).PlayButton();
		Assert.True(menu.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("LevelSelection", AlternateAdCall.lastPlacement);
	}

	[Fact]
	public void StartingALevelShowsLoadingAndLoadsIt()
	{
		var built = -1;
		// Captures the build index that a load asks for.
		Host.buildLevel = i => built = i;
		Menu(3).LoadLevel(3);
		Assert.True(menu.loading.activeSelf);
		// NextLevel is set to 0 at once, not to the chosen level.
		Assert.Equal(0, PlayerPrefs.GetInt("NextLevel", -1));
		Host.Step(0.02f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, built);
		// A destroyed Unity object tests false, so this checks that the menu object is gone after
		// the load.
		Assert.False(menu);
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		Menu(1).More();
		Assert.Contains("developer", Application.openedURL);
		menu.Rate();
		Assert.Contains("details?id=", Application.openedURL);
		menu.PrivacyPolicy();
		Assert.EndsWith("privacy.html", Application.openedURL);
	}

	[Fact]
	public void RemoveAdsChangesNothingUntilPaid()
	{
		var shop = Add<PurchaseCoins>("Shop");
		shop.removeadds_Button = Make("RemoveAds");
		// Without payNext set, neither purchase call changes ShowAds or the button.
		shop.RemoveAdds();
		shop.RemoveAdds2();
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds", 1));
		Assert.True(shop.removeadds_Button.activeSelf);

		// payNext is set again before each paid call. RemoveAdds2 clears ShowAds but leaves the
		// button shown; only RemoveAdds hides it.
		AndroidInAppPurchases.payNext = true;
		shop.RemoveAdds2();
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds", 1));
		Assert.True(shop.removeadds_Button.activeSelf);
		AndroidInAppPurchases.payNext = true;
		shop.RemoveAdds();
		Assert.False(shop.removeadds_Button.activeSelf);
	}
}
