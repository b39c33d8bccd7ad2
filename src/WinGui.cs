/*
 * Runs the mission-won screen. showWin(true) plays a sound, and a second later ShowWinDialog opens
 * the dialog, saves progress and star totals, fills in the star sprites and goal texts, and shows
 * an ad texture. Half a second after that, ShowStars lets Update grow and spin the stars for one
 * second. showWin(false) closes the dialog, may show an interstitial, and spawns the achievement
 * prefab if this win reached a milestone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WinGui : MonoBehaviour
{
	public Image Star2;

	public Image Star1;

	public Image Star3;

	public Sprite StarOn;

	public Sprite StarOff;

    public AudioSource audioWin;

    public AudioSource audioStar;

	public Text myScore;

	public Text goalScore2;

	public Text goalScore1;

	public Text goalScore3;

	private Write myWrite;

	public GameObject IASi6;

	private GUITexture i6Ads;

	private int StepDraw;

	private float scaleStar;

	private AdmobController admobController;

    private bool HaveToShowAchievement;

	private void Awake()
	{
		// Requires a Main Camera object carrying Write when the scene loads.
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	private void Start()
	{
        if (GameObject.Find("Admob"))
        {
            this.admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));
        }
        enabled = false;
	}

	public void showWin(bool yes)
	{
		if (yes)
		{
            this.audioWin.Play();
			Invoke("ShowWinDialog", 1f);
            return;
			
		}
		this.IASi6.SetActive(false);
		GetComponentInParent<ManageDialog>().showWin(false);
		this.ShowInt();
        // ShowWinDialog sets this flag, so it reflects the last win shown.
        if (HaveToShowAchievement)
        {
            Instantiate(Resources.Load("Achievement"));
        }
        
	}

	private void ShowWinDialog()
	{
        GetComponentInParent<ManageDialog>().showWin(true);
		myWrite.hasFailedExplication = false;
		myWrite.ecrireMission("Mission  Completed !", 0);
		// The saved value is the best star count for this mission. A value of 0 means the mission
		// was never won, which triggers the finished-mission count below.
		int ms = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
		
        this.HaveToShowAchievement = false;

		if (ms == 0)
		{
			Config.nbMissionFinished++;
			PlayerPrefs.SetInt("missionfinished", Config.nbMissionFinished);
			PlayerPrefs.Save();
            // Milestones are reached at 5, 10, 15 and 20 first-time wins.
            if (Config.nbMissionFinished == 5 || Config.nbMissionFinished == 10 || Config.nbMissionFinished == 15 || Config.nbMissionFinished == 20)
            {
                this.HaveToShowAchievement = true;
            }
		}
		// Only improvements count. A best of 1 followed by a 3-star win saves 3 and adds 2 to the
		// total, while a 1-star replay adds nothing.
		if (Config.winNbStar > ms)
		{
			PlayerPrefs.SetInt("mission_" + Config.currentMISSION.Id.ToString(), Config.winNbStar);
			Config.STARS = Config.STARS + (Config.winNbStar - ms);
			PlayerPrefs.SetInt("stars", Config.STARS);
			PlayerPrefs.Save();
		}
		// Any count other than 0, 1 or 2 lights all three stars.
		if (Config.winNbStar == 0)
		{
			this.Star1.sprite = StarOff;
			this.Star2.sprite = StarOff;
			this.Star3.sprite = StarOff;
		}
		else if (Config.winNbStar == 1)
		{
            this.Star1.sprite = StarOn;
            this.Star2.sprite = StarOff;
            this.Star3.sprite = StarOff;
		}
		else if (Config.winNbStar == 2)
		{
            this.Star1.sprite = StarOn;
            this.Star2.sprite = StarOn;
            this.Star3.sprite = StarOff;
		}
		else
		{
            this.Star1.sprite = StarOn;
            this.Star2.sprite = StarOn;
            this.Star3.sprite = StarOn;
		}
		myScore.text = Config.currentMISSION.starmsg + " : " + Config.winScore + " " + Config.currentMISSION.starunite;

        // Some mission types replace the third goal text with a fixed message; the rest build it
        // from the mission's threshold fields.
        if (Config.currentMISSION.Type == (int)TypeMission.TimeCheck && Config.currentMISSION.opt1 == 0f)
		{
			goalScore3.text = ": No Cones touched";
		}
        else if (Config.currentMISSION.Type == (int)TypeMission.TimeCheck && Config.currentMISSION.opt1 == 1f)
		{
			goalScore3.text = ": Reach 240km/h";
		}
        else if (Config.currentMISSION.Type == 19 && Config.currentMISSION.opt1 == 1f)
		{
			goalScore3.text = ": Don't hurt the wolves";
		}
		else if (Config.currentMISSION.Type == 42 && Config.currentMISSION.opt2 == 0f)
		{
			goalScore3.text = ": Damages bar > 70%";
		}
		else if (Config.currentMISSION.Type == 8)
		{
			goalScore3.text = ": Damages bar > 70%";
		}
		else
		{
			goalScore3.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne3 + " " + Config.currentMISSION.star3 + " " + Config.currentMISSION.starunite;
		}
        
		goalScore2.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne2 + " " + Config.currentMISSION.star2 + " " + Config.currentMISSION.starunite;
        goalScore1.text = ": Achieve the Mission";
        // The stars start at zero scale, so they stay hidden until Update grows them.
        this.Star1.rectTransform.localScale = Vector3.zero;
        this.Star2.rectTransform.localScale = Vector3.zero;
        this.Star3.rectTransform.localScale = Vector3.zero;

		Invoke("ShowStars", 0.5f);
		i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
		
		// The ad texture is a square 250 times the width ratio on each side. pixelInset y counts
		// from the bottom, so its top edge lands 6 ratio units below the top of the screen.
		float size = 250*Config.WidthRatio;
		i6Ads.pixelInset =  new Rect(6 * Config.WidthRatio, Screen.height - size - Config.WidthRatio * 6, size, size);
            
		GoogleAnalytics.Instance.LogEvent("Mission Completed", "Level " + Config.nbMission, Config.winNbStar + " Stars", 0);
		IASi6.SetActive(true);
	}

	private void ShowStars()
	{
        this.audioStar.Play();
		StepDraw = 1;
		enabled = true;
	}
	
    public void Update()
	{
		if (StepDraw == 1)
		{
			// scaleStar also serves as elapsed time. Scale follows it from 0 to 1 while each star
			// turns 360 degrees per second. After that, the stars snap to full size with no
			// rotation and the component disables itself.
			scaleStar += Time.deltaTime;
			if (scaleStar >= 1f)
			{
				StepDraw = 0;
				scaleStar = 0f;
                this.Star1.rectTransform.localScale = Vector3.one;
                this.Star2.rectTransform.localScale = Vector3.one;
                this.Star3.rectTransform.localScale = Vector3.one;
                this.Star1.rectTransform.rotation = Quaternion.identity;
                this.Star2.rectTransform.rotation = Quaternion.identity;
                this.Star3.rectTransform.rotation = Quaternion.identity;            
                enabled = false;
			}
			else
			{
                this.Star1.rectTransform.localScale = new Vector3(scaleStar,scaleStar, 1f);
                this.Star2.rectTransform.localScale = new Vector3(scaleStar, scaleStar, 1f);
                this.Star3.rectTransform.localScale = new Vector3(scaleStar, scaleStar, 1f);
                this.Star1.rectTransform.Rotate(new Vector3(0, 0, -Time.deltaTime * 360f));
                this.Star2.rectTransform.Rotate(new Vector3(0,0, -Time.deltaTime * 360f));
                this.Star3.rectTransform.Rotate(new Vector3(0,0, -Time.deltaTime * 360f));

			}
		}
	}

	private void ShowInt()
	{
		if (this.admobController!=null)
		{
			// Every PubHz-th count shows a loaded interstitial and advances the counter. If none
			// is loaded, it only requests one and the counter stays, so the next win tries again.
			// With PubHz 3, count 3 shows an ad and becomes 4, while other counts preload and
			// advance.
			if (Config.nbMissionJouer % Config.PubHz == 0)
			{
				if (this.admobController.isInterstitielLoaded())
				{
					this.admobController.showInterstitial();
					Config.nbMissionJouer++;
				}
				else
				{
					this.admobController.loadInterstitial();
				}
			}
			else
			{
				if (!this.admobController.isInterstitielLoaded())
				{
					this.admobController.loadInterstitial();
				}
				Config.nbMissionJouer++;
			}
		}
	}
}
