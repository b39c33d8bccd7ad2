/*
 * Builds each scene in code inside Host.Load, which runs the build with waking held back and then
 * wakes the behaviours on every active object. Because of that, a script can find objects made
 * after its own. Each builder sets the screen size, makes "Start" with InitGame, then makes the
 * scene's objects under the names the scripts look up. It returns the scene's main script,
 * captured from inside the build.
 */
using System;
using System.Collections.Generic;
using ProgressBar;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The Garage and FreeFlight scenes, built in code as their scene files would hold them: the
/// objects under the names that the scripts look up, with their components and inspector
/// values. Art is left blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// With the 1280 that InitGame divides by, Config.WidthRatio comes out as 1280 / 1280 = 1, and
	/// every control rect below fits inside 1280 x 720.
	/// </summary>
	public const int ScreenWidth = 1280;

	public const int ScreenHeight = 720;

	public static CamGarage Garage()
	{
		// Set inside the build lambda, which Host.Load runs before it returns, so it is filled by
		// the time it is returned; if the build throws, Load clears its loading flag and the
		// exception leaves this method.
		CamGarage garage = null;
		Host.Load(() =>
		{
			Host.SetScreenSize(ScreenWidth, ScreenHeight);
			// InitGame's Awake reads PlayerPrefs into Config and takes WidthRatio from
			// Screen.width, so the screen size has to be set before this object wakes.
			Make("Start").AddComponent<InitGame>();
			GameObject cam = Make("Main Camera");
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			garage = cam.AddComponent<CamGarage>();
			garage.myIap = cam.AddComponent<Iap>();
			Make("ClicButton").AddComponent<AudioSource>();
			Make("EventSystem").AddComponent<EventSystem>();

			garage.pointOn = new Sprite { name = "PointOn" };
			garage.pointOff = new Sprite { name = "PointOff" };
			// Star prices 0, 20, 40 and 60, the first being free; the last three numbers are the
			// 0..100 bar values.
			garage.allCars = new List<GameObject>
			{
				Car("car1", "Roadster", 0, 60, 55, 70),
				Car("car2", "Muscle", 20, 75, 80, 50),
				Car("car3", "Coupe", 40, 80, 70, 80),
				Car("car4", "Rally", 60, 90, 85, 90)
			};
			// Index 2 is "Coupe", unlocked three days after the first launch; index 3, "Rally",
			// only shows the date lock.
			garage.allCars[2].GetComponent<CarInfo>().TimeToUnlock = true;
			garage.allCars[2].GetComponent<CarInfo>().TimeToUnlockDay = 3;
			garage.allCars[3].GetComponent<CarInfo>().DateToUnlock = true;
			garage.allPoints = new List<Image>();
			for (int i = 1; i <= garage.allCars.Count; i++)
				garage.allPoints.Add(Make("Point" + i, null, typeof(RectTransform)).AddComponent<Image>());
			garage.MatTransparent = new[] { new Material { name = "Glass" } };

			garage.gameobjectLock = Make("Lock");
			garage.gameobjectLockTime = Make("LockTime");
			garage.gameobjectLockDate = Make("LockDate");
			garage.guiColorPick = Make("ColorPick").AddComponent<GUITexture>();
			garage.guiColorPickLock = Make("ColorPickLock").AddComponent<GUITexture>();
			garage.gameobjectLockColor = Make("LockColor");
			garage.txtColorPick = new Texture2D(280, 280);
			garage.progressAcc = Make("BarAcc").AddComponent<ProgressBarBehaviour>();
			garage.progressSpeed = Make("BarSpeed").AddComponent<ProgressBarBehaviour>();
			garage.progressHand = Make("BarHand").AddComponent<ProgressBarBehaviour>();
			garage.carName = Make("CarName").AddComponent<Text>();
			garage.txtStarU = Make("Price").AddComponent<Text>();
			garage.txtTimeUnlock = Make("TimeUnlock").AddComponent<Text>();
			// A single TextMesh, which Program prints as the money line.
			garage.txtStars = new[] { Make("Money").AddComponent<TextMesh>() };
		});
		return garage;
	}

	/// <summary>
	/// Every car gets the same default red (0.8, 0.1, 0.1); its body material is named after
	/// carName.
	/// </summary>
	static GameObject Car(string id, string carName, int stars, float acc, float speed, float hand)
	{
		GameObject car = Make(carName);
		CarInfo info = car.AddComponent<CarInfo>();
		info.ID = id;
		info.Name = carName;
		info.StarToUnlock = stars;
		info.MainTexture = new Material { name = carName + "Body" };
		info.defaultColor = new Color(0.8f, 0.1f, 0.1f);
		info.Acc100 = acc;
		info.Speed100 = speed;
		info.Hand100 = hand;
		return car;
	}

	public static ManageMission FreeFlight()
	{
		ManageMission manage = null;
		Host.Load(() =>
		{
			Host.SetScreenSize(ScreenWidth, ScreenHeight);
			Make("Start").AddComponent<InitGame>();
			GameObject cam = Make("Main Camera");
			cam.AddComponent<Camera>();
			cam.AddComponent<Write>();
			cam.AddComponent<CameraMove>();
			Make("MapButton").AddComponent<MapGui>();

			LoadingMissionGui loading = Make("LoadingMissionBox").AddComponent<LoadingMissionGui>();
			// Made inactive: Load's wake pass skips them, so the boxes stay hidden and their
			// scripts wake only when first activated.
			loading.missionBox = Make("MissionBox", loading.transform, false);
			loading.line1 = Make("Line1", loading.missionBox.transform).AddComponent<Text>();
			loading.line2 = Make("Line2", loading.missionBox.transform).AddComponent<Text>();
			loading.refuelBox = Make("RefuelBox", loading.transform, false);

			ManageDialog dialogs = Make("Dialogs").AddComponent<ManageDialog>();
			dialogs.winPanel = Make("WinPanel", dialogs.transform, false);
			WinGui win = Make("WinBox", dialogs.transform).AddComponent<WinGui>();
			win.audioWin = win.gameObject.AddComponent<AudioSource>();
			win.audioStar = win.gameObject.AddComponent<AudioSource>();
			win.StarOn = new Sprite { name = "StarOn" };
			win.StarOff = new Sprite { name = "StarOff" };
			win.Star1 = Make("Star1", dialogs.winPanel.transform, typeof(RectTransform)).AddComponent<Image>();
			win.Star2 = Make("Star2", dialogs.winPanel.transform, typeof(RectTransform)).AddComponent<Image>();
			win.Star3 = Make("Star3", dialogs.winPanel.transform, typeof(RectTransform)).AddComponent<Image>();
			win.myScore = Make("Score", dialogs.winPanel.transform).AddComponent<Text>();
			win.goalScore1 = Make("Goal1", dialogs.winPanel.transform).AddComponent<Text>();
			win.goalScore2 = Make("Goal2", dialogs.winPanel.transform).AddComponent<Text>();
			win.goalScore3 = Make("Goal3", dialogs.winPanel.transform).AddComponent<Text>();
			win.IASi6 = Make("IASi6", dialogs.transform, false);
			win.IASi6.AddComponent<GUITexture>();

			LostGui lost = Make("LostBox").AddComponent<LostGui>();
			lost.lostPanel = Make("LostPanel", lost.transform, false);
			Make("IASAdvertWinLost");
			Make("TrafficCarsContainer");
			Make("Admob").AddComponent<AdmobController>();

			GameObject car = Make("PlayerCar");
			car.transform.position = new Vector3(95, 0, 40);
			// Set during the build, before any Awake, so CarPhysics.Awake saves 0.05 as the drag
			// that ResetPhysics puts back.
			car.AddComponent<Rigidbody>().drag = 0.05f;
			car.AddComponent<Collider>();
			car.AddComponent<Player>();
			car.AddComponent<PlayerMove>();
			car.AddComponent<CarPhysics>();
			// Player.Awake finds "AllControl" by name; this works although it is made after the
			// car, because no Awake runs until the whole build is done.
			Controls(Make("AllControl").transform);

			Transform stars = Make("MainStars").AddComponent<StarsMain>().transform;
			manage = Make("ManageMission").AddComponent<ManageMission>();
			manage.gameObject.AddComponent<AudioSource>();
			// Twenty start points on a grid 60 m apart, each with its star above.
			for (int id = 1; id <= 20; id++)
			{
				// Five columns 60 m apart, with rows by integer division: id 7 gives x = (6 % 5) *
				// 60 = 60 and z = 6 / 5 * 60 = 60.
				Vector3 at = new Vector3((id - 1) % 5 * 60, 0, (id - 1) / 5 * 60);
				StartMission start = Make("StartMission" + id, manage.transform).AddComponent<StartMission>();
				start.gameObject.AddComponent<Collider>();
				start.ID = id;
				start.nbMission = id;
				start.transform.position = at;
				// Around each point: spawn 10 m along +z facing 90° about Y, respawn 10 m along
				// -x, and the star 5 m up.
				start.SpawnStart = Make("SpawnStart", start.transform).transform;
				start.SpawnStart.position = at + new Vector3(0, 0, 10);
				start.SpawnStart.rotation = Quaternion.Euler(0, 90, 0);
				start.ReSpawn = Make("ReSpawn", start.transform).transform;
				start.ReSpawn.position = at + new Vector3(-10, 0, 0);
				Make("MainStar" + id, stars).transform.position = at + new Vector3(0, 5, 0);
			}
			// The slalom with speed raised to 240 km/h, without traffic, its road block lifted
			// and the camera lower.
			StartMission pimp = manage.GetComponentsInChildren<StartMission>()[5];
			// Nonzero Speed_M and CamAngleY replace the car's max speed and the camera angle
			// during the mission, where 0 would keep them.
			pimp.Speed_M = 240;
			pimp.DisableTrafficCar = true;
			pimp.HideObject_M = new[] { Make("RoadBlock") };
			pimp.CamAngleY = 4;
			manage.TutorialMission = manage.GetComponentsInChildren<StartMission>()[0];
			manage.TestMission = pimp;
		});
		return manage;
	}

	// One control of each kind, with its touch zone in screen pixels.
	static void Controls(Transform all)
	{
		Zone<GuiButton>("Button", all, new Rect(1000, 50, 100, 100));
		// Not made by Zone: GuiButtonRect takes its area from myRect and gets no GUITexture.
		GuiButtonRect rect = Make("ButtonRect", all).AddComponent<GuiButtonRect>();
		rect.myRect = new Rect(1120, 50, 100, 100);
		Zone<GuiPad>("Pad", all, new Rect(100, 300, 200, 200)).Normalize = true;
		Zone<GuiPadHorizontale>("PadHorizontale", all, new Rect(100, 50, 300, 100));
		// Rects are x, y, width, height in pixels, so this one spans x 1150..1250 and y 100..600.
		GuiPadThrotle throttle = Zone<GuiPadThrotle>("PadThrotle", all, new Rect(1150, 100, 100, 500));
		throttle.PadGround = new Texture2D(1, 1) { name = "PadGround" };
		throttle.PadFly = new Texture2D(1, 1) { name = "PadFly" };
		Make("MobilePad", throttle.transform).AddComponent<GUITexture>();
		Zone<GuiPadVertical>("PadVertical", all, new Rect(450, 50, 100, 200));
		GuiPadXY xy = Zone<GuiPadXY>("PadXY", all, new Rect(600, 300, 200, 200));
		Make("MobilePad", xy.transform).AddComponent<GUITexture>();
		Zone<GuiSteerWheel>("SteerWheel", all, new Rect(850, 300, 200, 200)).GetComponent<GUITexture>().texture = new Texture2D(1, 1);
	}

	static T Zone<T>(string name, Transform parent, Rect zone) where T : Component, new()
	{
		GameObject go = Make(name, parent);
		// The GUITexture is added before T, so the zone's pixelInset is already on the object when
		// T wakes.
		go.AddComponent<GUITexture>().pixelInset = zone;
		return go.AddComponent<T>();
	}

	static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		// A null parent leaves the object at the scene's root.
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent);
		return go;
	}

	static GameObject Make(string name, Transform parent, bool active)
	{
		GameObject go = Make(name, parent);
		go.SetActive(active);
		return go;
	}
}
