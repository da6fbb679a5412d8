using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrontEndTests : SceneTest
{
    MainMenuController menu;
    GoogleAnalyticsV4 analytics;

    /// <summary>The main menu scene: its controller with what its Start and buttons use.</summary>
    MainMenuController Menu(int levelsUnlocked)
    {
        PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
        analytics = Add<GoogleAnalyticsV4>("GAv4");
        menu = Add<MainMenuController>("MainMenu");
        menu.gameObject.AddComponent<AudioSource>();
        menu.levelsButt = new[] { ButtonOff("L1").gameObject, ButtonOff("L2").gameObject, ButtonOff("L3").gameObject };
        menu.studentbutton = ButtonOff("Student").gameObject;
        menu.teacherbutton = ButtonOff("Teacher").gameObject;
        menu.removeAdsButton = Inactive("RemoveAds");
        menu.loading = Inactive("Loading");
        menu.fadein = Add<EasyTween>("Fade").gameObject;
        return menu;
    }

    [Fact]
    public void MainMenuOpensWithUnlockedLevelsAndAnalytics()
    {
        Menu(2);
        Host.Step(0.02f);
        Assert.Equal("MainMenu", analytics.lastScreen);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(menu.levelsButt, b => b.GetComponent<Button>().interactable));
        Assert.False(menu.studentbutton.GetComponent<Button>().interactable);
        Assert.True(menu.removeAdsButton.activeSelf);
    }
}
