/*
 * Main menu flow. It reads saved progress to unlock the character and level buttons, then moves
 * between the main menu, character select and three level-select panels. Each open or back click
 * tweens the leaving panel at once and starts a coroutine that waits the fadein tween's duration
 * before activating the next panel and tweening it in, so the two animations do not overlap. The
 * button methods also handle the click sound, analytics, ads and store links.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityStandardAssets.CrossPlatformInput;

public class MainMenuController : MonoBehaviour
{

    public GameObject loading;
    public GameObject[] MMPanel;
    public GameObject[] ChPanel;
    public GameObject[] LSPanel_Police;
    public GameObject[] LSPanel_Student;
    public GameObject[] LSPanel_Teacher;
    public int maxLevelsUnlocked;
    public GameObject[] levelsButt;
    public GameObject fadein;
    public UnityEngine.UI.CanvasScaler cs;
    public GameObject removeAdsButton;
	public GameObject chselect,PoliceSelect_Panel,Student_Panel,Teacher_Panel;
	public GameObject studentbutton,teacherbutton;

	public GoogleAnalyticsV4 gv;

    public void PrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }

    // Use this for initialization
    void Start()
    {
		// This needs a GAv4 object in the scene, and the screen is logged once per menu load.
		gv	=	GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
		gv.LogScreen("MainMenu");
        // LevelsUnlocked reads 0 when never saved, which leaves every button as built. For
        // example, 7 makes the student button (above 5) and level buttons 0 to 6 interactable,
        // while the teacher button needs more than 10.
        maxLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
		if(maxLevelsUnlocked>5)
		{
			studentbutton.GetComponent<UnityEngine.UI.Button>().interactable   =  true;
		}
		if(maxLevelsUnlocked>10)
		{
			teacherbutton.GetComponent<UnityEngine.UI.Button>().interactable   =  true;
		}
		
        // Index i enables levelsButt[i], so levelsButt must hold at least maxLevelsUnlocked
        // entries.
        for (int i = 0; i < maxLevelsUnlocked; i++)
        {
            levelsButt[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        Debug.Log(maxLevelsUnlocked);
        // ShowAds defaults to 1, so the remove-ads button shows until the flag is saved as 0. Any
        // other value leaves the button as it is.
        if (PlayerPrefs.GetInt("ShowAds", 1) == 1)
        {
            removeAdsButton.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("ShowAds", 1) == 0)
        {
            removeAdsButton.SetActive(false);
        }
    }

    public void LevelSelectSPoliceClick()
    {
		// The character panel tweens out now, while the police panel waits out the fade duration
		// in LsPoliceOpen.
		StartCoroutine(LsPoliceOpen());
        ch_selectanimation();
    }
	void Police_PanelAnimation()
	{
		foreach(GameObject t in LSPanel_Police)
		{
			// The same call runs both when the panel opens and when going back, so it serves as
			// the toggle for these panels.
			t.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
	}
	public IEnumerator LsPoliceOpen()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		PoliceSelect_Panel.SetActive(true);
		Police_PanelAnimation();
	}
	public IEnumerator PoliceClose_Panel()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		// Chselect adds a second fade wait before character select reappears, while the police
		// panel is deactivated immediately.
		Chselect();
		PoliceSelect_Panel.SetActive(false);
	}

	public void Chselect()
    {
		StartCoroutine(chopen());
    }
	public IEnumerator chopen()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		chselect.SetActive(true);
		ch_selectanimation();
	}


    void ch_selectanimation()
    {
		foreach(GameObject t in ChPanel)
		{
			t.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
        
    }
   
    public void BackToCharacterSelect()
    {
        gameObject.GetComponent<AudioSource>().Play();
        Police_PanelAnimation();
		StartCoroutine(PoliceClose_Panel());
    }



	/// <summary>
	/// The student and teacher pairs below repeat the police open and back pattern with their own
	/// panels.
	/// </summary>
	public void LevelSelectStudentClick()
    {
		StartCoroutine(LSStudentOpen());
        ch_selectanimation();
    }
	void StudentPanel_Animations()
	{
		foreach(GameObject t in LSPanel_Student)
		{
			t.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
	}
	public IEnumerator LSStudentOpen()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		Student_Panel.SetActive(true);
		StudentPanel_Animations();
	}
	

	public void BackToCharacterSelectFromStudent()
	{
		gameObject.GetComponent<AudioSource>().Play();
		StudentPanel_Animations();
		StartCoroutine(StudentClose_PAnel());
	}
	public IEnumerator StudentClose_PAnel()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		Chselect();
		Student_Panel.SetActive(false);
	}

	public void LevelTeacherClick()
	{
		StartCoroutine(TeacherOpen());
		ch_selectanimation();
	}
	void TeacherPanel_Animations()
	{
		foreach(GameObject t in LSPanel_Teacher)
		{
			t.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
	}
	public IEnumerator TeacherOpen()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		Teacher_Panel.SetActive(true);
		TeacherPanel_Animations();
	}
	public IEnumerator TeacherClose_Panel()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		Chselect();
		Teacher_Panel.SetActive(false);
	}
	public void BackToCharacterSelectFromTeacher()
	{
		gameObject.GetComponent<AudioSource>().Play();
		TeacherPanel_Animations();
		StartCoroutine(TeacherClose_Panel());
	}



    public void MMAnimation()
    {
        foreach (GameObject t in MMPanel)
        {
            t.GetComponent<ActivateOnEnable>().StartCoroutine("PlayTween");
        }
    }


    // Update is called once per frame
    void Update()
    {
    }

    public void PlayButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // The interstitial is only requested while ads are on.
        if (PlayerPrefs.GetInt("ShowAds", 1) == 1)
        {
            AlternateAdCall.CallInterstitialAd("LevelSelection");
        }
    }

    public void BackToMM()
    {
        gameObject.GetComponent<AudioSource>().Play();
        ch_selectanimation();
		StartCoroutine(chclose());
    }

	public IEnumerator chclose()
	{
		yield  return new WaitForSeconds(fadein.GetComponent<EasyTween>().GetAnimationDuration());
		// The main menu tweens replay only after the fade wait, once character select has finished
		// tweening out.
		MMAnimation();
		chselect.SetActive(false);
	}

    public void LoadLevel(int levelno)
    {
		loading.SetActive(true);
        // Application.LoadLevel completes at the end of the frame, so NextLevel is still reset to
        // 0 before the scene changes.
        Application.LoadLevel(levelno);
        PlayerPrefs.SetInt("NextLevel", 0);
    }
    public void More()
    {
        gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void Rate()
    {
        gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.halloween.crime.city.robbery");
    }
}
