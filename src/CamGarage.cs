/*
 * Drives the garage scene: a camera orbiting a car showroom, switching between cars with a
 * shrink-and-grow swap, a radial color picker, and each car's lock state. Update reads pointer
 * input each frame and feeds either the color picker or the orbit drag. LateUpdate then places the
 * camera from the accumulated angles. PreviousCar and NextCar start a swap and call updateCarInfo,
 * which refreshes the stats and decides whether the shown car becomes the selected one or shows a
 * star, time or date lock. Choices and colors are saved in PlayerPrefs and copied into Config for
 * other scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using ProgressBar;

public class CamGarage : MonoBehaviour {

	public List<GameObject> allCars;
	/// <summary>
	/// Zero-based index into allCars and allPoints; Config.CAR holds the same choice one-based.
	/// </summary>
	public int currentCar;

	public GameObject gameobjectLock;
	public GameObject gameobjectLockTime;
	public GameObject gameobjectLockDate;
	public Iap myIap;

	public GUITexture guiColorPick;
	public GUITexture guiColorPickLock;
	public GameObject gameobjectLockColor;
	public Texture2D txtColorPick;

	public ProgressBarBehaviour progressAcc;
	public ProgressBarBehaviour progressSpeed;
	public ProgressBarBehaviour progressHand;

	public Text carName;
	public Text txtStarU;
	public Text txtTimeUnlock;
	public TextMesh[] txtStars;

	public List<Image> allPoints;
	public Sprite pointOn;
	public Sprite pointOff;

	/// <summary>
	/// Swap animation state: 0 is idle, 1 while PreviousCar's swap runs (outgoing car at currentCar
	/// + 1), 2 while NextCar's runs (outgoing car at currentCar - 1).
	/// </summary>
	private int carStep = 0;
	private float carCountScale = 0;
	
	private float Speed = 10;
	private float distance;
	private float DistanceDefault = 5.6f;
	private int AngleDefault = 15;
	
	/// <summary>
	/// Pitch limits in degrees for rotateView.x, used as min (x) and max (y) in RotateView.
	/// </summary>
	private Vector2 minAngle = new Vector2(-10, 15);
	private Vector3 Target = new Vector3(0,0.5f,0);
	private Vector3 rotateView = new Vector3(0f, 45, 0f);
	
	private float previousX;
	private float previousY;
	private float TOUCH_SCALE_FACTOR = 0.1f;
	
	private float demiTourOldY;
	private float demiTourOldX;
	private bool leftClick=false;
	
	
	private Transform thisTransform;
	private Vector3 normalCam;
	private Quaternion currentRotation;
	private Vector3 backwardUp;

	private float sizeColorPick;
	private float sizeColorPickBig;
	private float sizeColorPickBigDIV2;
	private float paddingColorPick;

	/// <summary>
	/// Seconds from a fixed epoch to the first launch, stored as a string pref so the double keeps
	/// its precision; TimeLeft first holds elapsed seconds, then remaining seconds.
	/// </summary>
	private double TimeFirstLaunch = 0;
	private double TimeNow = 0;
	private double TimeLeft = 0;
	private bool CalculUnlockTime = false;
	private float tmpCountSec = 0;

	/// <summary>
	/// True while no drag is held, so LateUpdate keeps spinning the camera in the lastSens
	/// direction.
	/// </summary>
	private bool isRetourAngleNormal = true;
	private int lastSens = 1;
	private AudioSource audioClic;
	
	private bool colorPickActive = false;

	public Material[] MatTransparent;

	private void Awake()
	{
		audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();

		String strTime = PlayerPrefs.GetString("secfirstlaunch", "0");
		TimeFirstLaunch = double.Parse(strTime);
		// A stored 0 (the default) means there was no earlier launch, so the current time is
		// written once and kept across sessions.
		if (TimeFirstLaunch == 0)
		{
			TimeSpan t = (DateTime.UtcNow - new DateTime(2010, 1, 1, 0, 0, 0, 0));
			TimeFirstLaunch = t.TotalSeconds;
			PlayerPrefs.SetString("secfirstlaunch", TimeFirstLaunch.ToString());
			PlayerPrefs.Save();
		}

		// camera
		rotateView.y = UnityEngine.Random.Range(135, 225); //random camera start.
		thisTransform = transform;
		distance = DistanceDefault;
		// A unit vector pointing back and up by AngleDefault degrees: (0, sin 15°, -1) is about
		// (0, 0.259, -1), normalized to about (0, 0.251, -0.968), so the camera sits 5.6 units
		// from Target and slightly above it.
		backwardUp = new Vector3(0, Mathf.Sin(AngleDefault * Mathf.PI / 180.0f), -1.0f);
		backwardUp.Normalize();
		normalCam = Target + backwardUp * distance;

		// color pick
		sizeColorPick = Screen.width * 0.1f;
		// Picker sizes follow screen width: at 1000 px the small picker is 100, the enlarged one
		// 250 with radius 125, and the padding 20, anchored to the top-right corner.
		sizeColorPickBig = sizeColorPick * 2.5f;
		sizeColorPickBigDIV2 = sizeColorPickBig/2;
		paddingColorPick = sizeColorPick * 0.2f;
		guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);

		// The lock icon is half the picker's size and offset by a quarter of it, so it sits
		// centered on the picker.
		float size = sizeColorPick * 0.5f;
		guiColorPickLock.pixelInset = new Rect(guiColorPick.pixelInset.x + size/2, guiColorPick.pixelInset.y + size/2, size, size);

		// hide lock
		gameobjectLockColor.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);

		// Restore each car's saved tint, falling back to its default color channel by channel.
		for (int i=0; i < allCars.Count; i++)
		{
			CarInfo carInfo = allCars[i].GetComponent<CarInfo>();
			float r = PlayerPrefs.GetFloat("color-" + carInfo.ID + "-r", carInfo.defaultColor.r);
			float g = PlayerPrefs.GetFloat("color-" + carInfo.ID + "-g", carInfo.defaultColor.g);
			float b = PlayerPrefs.GetFloat("color-" + carInfo.ID + "-b", carInfo.defaultColor.b);
			carInfo.MainTexture.color = new Color( r, g,b);
		}

		IAS_Manager.RefreshBanners(0, IAS_Placement.garage, false, null);
	}

	// Use this for initialization
	void Start () {
		GoogleAnalytics.Instance.LogScreen("Garage");
		foreach (Material mat in MatTransparent)
			mat.shader = Shader.Find("TalnoNia/DiffuseTransparentColouredCubemap (Mobile Optimized)");

		if (!Config.muteAll)
			AudioListener.pause = false;

		foreach (TextMesh txt in txtStars)
			txt.text = "$" + Utils.StarToDollar (Config.STARS);

		// Only the chosen car is shown and only its dot is lit.
		currentCar = Config.CAR - 1;
		for (int i=0; i < allCars.Count; i++) {
			if (currentCar == i)
			{
				allCars[i].SetActive(true);
				allPoints[i].sprite = pointOn;
			}
			else
			{
				allCars[i].SetActive(false);
				allPoints[i].sprite = pointOff;
			}
		}

		updateCarInfo ();
	}
	
	void OnEnable()
	{
		// Resume the music where the previous scene left it; clickBack and clickPlay store that
		// position.
		GetComponent<AudioSource>().time = Config.AudioTime;
		if (!GetComponent<AudioSource>().isPlaying && !Config.muteMusic)
			GetComponent<AudioSource>().Play();
	}
	
	void OnApplicationPause(bool isPause)
	{
		// On resume, sound is paused again if everything is muted.
		if (!isPause && Config.muteAll)
			AudioListener.pause = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape))
		    clickBack ();
		
		// color pick gesture
		if (Input.GetMouseButtonDown(0) && guiColorPick.gameObject.activeSelf && guiColorPick.pixelInset.Contains(Input.mousePosition))
		{
			// iap-color defaults to 1, so the picker is unlocked unless a 0 was stored; when it is
			// locked, the press only shows the color lock.
			if (PlayerPrefs.GetInt("iap-color", 1) == 0)
				gameobjectLockColor.SetActive(true);
			else
			{
				colorPickActive = true;
				guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPickBig - paddingColorPick, Screen.height - sizeColorPickBig - paddingColorPick, sizeColorPickBig, sizeColorPickBig);
			}
		}
		else if(colorPickActive && Input.GetMouseButtonUp(0))
		{
			colorPickActive = false;
			guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);
		}
		else if(colorPickActive)
		{
			// Offset from the enlarged picker's center, pulled just inside its circle, then mapped
			// from -radius..radius to 0..1. On a 1000 px screen (inset x 730, radius 125), mouse x
			// 855 gives offset 0, then 0.5, then texture column 140 of 0..280.
			Vector2 vecCenter = new Vector2(Input.mousePosition.x - guiColorPick.pixelInset.x - sizeColorPickBigDIV2, Input.mousePosition.y - guiColorPick.pixelInset.y - sizeColorPickBigDIV2);
			if (vecCenter.sqrMagnitude > sizeColorPickBigDIV2 * sizeColorPickBigDIV2)
				vecCenter = vecCenter.normalized * sizeColorPickBigDIV2 * 0.98f;
			
			vecCenter.x = vecCenter.x/sizeColorPickBigDIV2;
			vecCenter.y = vecCenter.y/sizeColorPickBigDIV2;
			vecCenter.x = (vecCenter.x + 1) / 2;
			vecCenter.y = (vecCenter.y + 1) / 2;
			SetColor(txtColorPick.GetPixel(Mathf.RoundToInt(vecCenter.x*280), Mathf.RoundToInt(vecCenter.y*280)));
		}
		else if(Input.GetMouseButtonDown(0) && !EventSystem.current.currentSelectedGameObject)
		{
			demiTourOldX = Input.mousePosition.x;
			demiTourOldY = Input.mousePosition.y;
			previousX = demiTourOldX;
			previousY = demiTourOldY;
			leftClick=true;
			isRetourAngleNormal = false;
		}else if (Input.GetMouseButtonUp(0))
		{
			leftClick=false;
			isRetourAngleNormal = true;
		}
		
		if (leftClick){
			float x = Input.mousePosition.x - previousX;
			float y = Input.mousePosition.y - previousY;			
			
			if (previousY != 0)
				RotateView(-y * TOUCH_SCALE_FACTOR*0.5f, x * TOUCH_SCALE_FACTOR);				
			
			previousX = Input.mousePosition.x;
			previousY = Input.mousePosition.y;			
		}
		
		if (carStep == 1)
		{
			// Speed 10 makes the swap last about 0.15 s. The outgoing car shrinks as 1 - c and is
			// gone at c = 1; the incoming car grows as c - 0.5 from c = 0.5 to 1.5, so at c = 0.75
			// both are at 0.25.
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				// At the end the incoming car snaps to full size and the outgoing car is hidden.
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar + 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar + 1].transform.localScale = new Vector3(Mathf.Clamp01(1 - carCountScale), Mathf.Clamp01(1 - carCountScale), Mathf.Clamp01(1 - carCountScale));				
			}
		}
		else if (carStep == 2)
		{
			// The same swap for NextCar, with the outgoing car one index lower.
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar - 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar - 1].transform.localScale = new Vector3(Mathf.Clamp01(1 - carCountScale), Mathf.Clamp01(1 - carCountScale), Mathf.Clamp01(1 - carCountScale));				
			}
		}
				
		
		// count timer unlock
		if (CalculUnlockTime)
		{
			// Whole seconds are counted from frame time instead of rereading the clock, and the
			// remainder carries over.
			tmpCountSec += Time.deltaTime;
			if (tmpCountSec >= 1)
			{
				tmpCountSec -= 1; 
				TimeLeft--;
			}
				
			
			TimeSpan t = TimeSpan.FromSeconds(TimeLeft);
			// Hours do not wrap at 24: 90000 s shows as 25h 00m 00s.
			txtTimeUnlock.text = String.Format("{0}h {1:D2}m {2:D2}s", (int)t.TotalHours, t.Minutes, t.Seconds);
			// At zero the wait is over: updateCarInfo finds the time passed, so it selects the car and
			// hides the lock.
			if (TimeLeft <= 0)
				updateCarInfo();
		}
	}
	
	public void PreviousCar()
	{
		audioClic.Play();
		// A press during a swap is ignored, so the outgoing index Update uses stays valid.
		if (carStep != 0)
			return;
		
			
		currentCar--;
		// At the first car the index is restored and nothing else changes.
		if (currentCar < 0)
		{
			currentCar = 0;
		}
		else
		{
			carStep = 1;
			carCountScale = 0;
			allCars[currentCar].SetActive(true);
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar + 1].sprite = pointOff;
			updateCarInfo();
		}
	}
	
	public void NextCar()
	{
		audioClic.Play();
		if (carStep != 0)
			return;
		
		currentCar++;
		if (currentCar >= allCars.Count)
		{
			currentCar = allCars.Count - 1;
		}
		else
		{
			carStep = 2;
			carCountScale = 0;
			allCars[currentCar].SetActive(true);
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar - 1].sprite = pointOff;
			updateCarInfo();
		}
	}
	
	private void updateCarInfo()
	{
		// Cancels lock reveals still pending for the previously shown car before new ones are
		// scheduled.
		this.CancelInvoke();
		CalculUnlockTime = false;
		gameobjectLock.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);
		CarInfo carInfo = allCars[currentCar].GetComponent<CarInfo>();
		
		if (carInfo.canColor)
			guiColorPick.gameObject.SetActive(true);
		else
			guiColorPick.gameObject.SetActive(false);

		progressAcc.Value = carInfo.Acc100;
		progressSpeed.Value = carInfo.Speed100;
		progressHand.Value = carInfo.Hand100;
		
		carName.text = carInfo.Name;
		txtStarU.text = "or $" + Utils.StarToDollar(carInfo.StarToUnlock);
		
		// 1 once the car was bought with money or stars through retourPurchaseOK, otherwise 0.
		int status = PlayerPrefs.GetInt("iap-" + carInfo.ID, 0);
		// Locks are checked in the order time, date, then price, so a car with a time or date lock
		// ignores its purchase status.
		if( carInfo.TimeToUnlock )
		{
			TimeSpan t = (DateTime.UtcNow - new DateTime(2010, 1, 1, 0, 0, 0, 0));
			TimeNow = t.TotalSeconds;
			// Example: with TimeToUnlockDay 2 and one day since first launch, TimeLeft becomes
			// 172800 - 86400 = 86400, which Update counts down.
			TimeLeft = TimeNow - TimeFirstLaunch;
			// Once enough time has passed, showing the car makes it the selected one and saves it
			// with its current tint.
			if (TimeLeft > carInfo.TimeToUnlockDay * 86400)
			{
				Config.CAR = currentCar + 1;
				Config.COLORCAR = carInfo.MainTexture.color;
				PlayerPrefs.SetInt("car", Config.CAR);
				PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
				PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
				PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
				PlayerPrefs.Save();
			}
			else
			{
				TimeLeft = carInfo.TimeToUnlockDay * 86400 - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
			
				// The lock appears after 0.18 s, once the 0.15 s swap animation has finished.
				Invoke("delayLockTimeTrue", 0.18f);
			}
		}
		else if (carInfo.DateToUnlock)
		{
			// Date-locked cars only get the date lock here; nothing in this method selects them.
			Invoke("delayLockDateTrue", 0.18f);
		}
		else if( carInfo.StarToUnlock == 0 || status == 1)
		{
			Config.CAR = currentCar + 1;
			Config.COLORCAR = carInfo.MainTexture.color;
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();
		}
		else
		{
			Invoke("delayLockTrue", 0.18f);
		}
		
		//color lock
		status = PlayerPrefs.GetInt("iap-color", 1);
		if (status == 0)
			guiColorPickLock.gameObject.SetActive(true);
		else
			guiColorPickLock.gameObject.SetActive(false);
		
		// A color lock opened for the previous car is closed on every refresh.
		gameobjectLockColor.SetActive(false);
	}

	private void delayLockTrue()
	{
		gameobjectLock.SetActive(true);
	}
	private void delayLockTimeTrue()
	{
		gameobjectLockTime.SetActive(true);
	}
	private void delayLockDateTrue()
	{
		gameobjectLockDate.SetActive(true);
	}

	void LateUpdate()
	{
		if (isRetourAngleNormal)
		{
			// Idle spin of 10 degrees per second in the direction of the last horizontal drag.
			rotateView.y += Time.deltaTime * 10 * lastSens;
		}
		
		currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
		// Rotating the fixed back-and-up offset by the current angles keeps the camera on a sphere
		// of radius distance around Target.
		normalCam = Target + currentRotation * backwardUp * distance;
		thisTransform.position = normalCam;
		thisTransform.LookAt(Target);
	}	
	private void RotateView(float x, float y)
	{
		// Only a nonzero yaw updates lastSens, so a purely vertical drag keeps the previous spin
		// direction.
		if (y > 0)
			lastSens = 1;
		else if (y < 0)
			lastSens = -1;
		
		rotateView += new Vector3(x, y, 0);
		// Pitch is clamped to -10..15 degrees; yaw has no limit.
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x, minAngle.y);
	}

	public void clickBack()
	{
		// Save the music position for the next scene's OnEnable.
		if (GetComponent<AudioSource>().isPlaying)
			Config.AudioTime = GetComponent<AudioSource>().time;

		GetComponent<AudioSource>().Stop();
		SceneManager.LoadScene("Menu");
	}

	public void clickPlay()
	{
		if (GetComponent<AudioSource>().isPlaying)
			Config.AudioTime = GetComponent<AudioSource>().time;

		GetComponent<AudioSource>().Stop();
		SceneManager.LoadScene("FreeFlight");
	}

    public void clickBuyCar()
	{
		audioClic.Play();

		CarInfo carInfo = allCars[currentCar].GetComponent<CarInfo>();
        // With Config.DEBUG set, the purchase is granted at once without the store flow.
        if (Config.DEBUG)
            retourPurchaseOK (carInfo.ID, false);
        else
            myIap.Launch (carInfo.ID);
	}
	
	public void clickStarCar()
	{
		audioClic.Play();
		
		CarInfo carInfo = allCars[currentCar].GetComponent<CarInfo>();
		// The price is deducted first, then every balance label is refreshed, the car is granted
		// and the new balance is saved.
		if (Config.STARS >= carInfo.StarToUnlock)
		{
			Config.STARS -= carInfo.StarToUnlock;
			foreach (TextMesh txt in txtStars)
				txt.text = "$" + Utils.StarToDollar (Config.STARS);

			retourPurchaseOK(carInfo.ID, false);
			PlayerPrefs.SetInt("stars", Config.STARS);
			PlayerPrefs.Save();
		}
		else 
		{
			Config.myToast.showToast( "You have not enough money" );
		}
	}
	
	public void clickUpdateGame()
	{
		audioClic.Play();
		Application.OpenURL("market://details?id=" + Config.BundleID);
	}

	/// <summary>
	/// Grant handler for store and star purchases; buy marks a real store purchase to be logged.
	/// The sku "color" unlocks the picker; any other sku is taken as the current car's ID.
	/// </summary>
	public void retourPurchaseOK(string sku, bool buy)
	{
		if (buy)
			GoogleAnalytics.Instance.LogEvent("IAP", "IAP sku : " + sku, string.Empty, 0);
		
		if (sku == "color")
		{
			gameobjectLockColor.SetActive(false);
			guiColorPickLock.gameObject.SetActive(false);
			PlayerPrefs.SetInt("iap-color", 1);
			PlayerPrefs.Save();
		}
		else
		{
			// The car granted is the one at currentCar, so the garage must still be showing it
			// when this runs.
			Config.CAR = currentCar + 1;
			CarInfo carInfo = allCars[currentCar].GetComponent<CarInfo>();
			Config.COLORCAR = carInfo.MainTexture.color;
			
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();

			gameobjectLock.SetActive(false);
				
			// Marks the car as owned, so updateCarInfo treats it as unlocked from then on.
			PlayerPrefs.SetInt("iap-" + sku, 1);
			PlayerPrefs.Save();
		}
	}
	
	public void SetColor(Color color)
	{
		// Saves the tint twice: per car, which Awake restores, and as the selected color in Config
		// and the plain color keys.
		CarInfo carInfo = allCars[currentCar].GetComponent<CarInfo>();
		carInfo.MainTexture.color = color;
		
		PlayerPrefs.SetFloat("color-" + carInfo.ID + "-r", color.r);
		PlayerPrefs.SetFloat("color-" + carInfo.ID + "-g", color.g);
		PlayerPrefs.SetFloat("color-" + carInfo.ID + "-b", color.b);
		
		Config.COLORCAR = color;
		PlayerPrefs.SetFloat("color-r", color.r);
		PlayerPrefs.SetFloat("color-g", color.g);
		PlayerPrefs.SetFloat("color-b", color.b);
		PlayerPrefs.Save();
	}
}
