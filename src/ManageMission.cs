/*
 * Drives the mission lifecycle through the shared Config.Step and Config.MissionStep fields: 0 is
 * free roam, 1 is loading, 2 is running and 3 is won. PreLaunchMission schedules the loading box,
 * and onClickLaunchMission places the car, instantiates the mission prefab and applies its
 * overrides through SetupMission. WinMission and LostMission open their boxes, and their button
 * handlers then either tear down through ClearMission, relaunch through RetryMission or return to
 * free roam through SpawnCar. The speed saved at setup, currentMissionStart and the saved pose are
 * shared between these steps, so teardown must use the same currentMissionStart that setup used.
 */
using UnityEngine;

public class ManageMission : MonoBehaviour 
{
	private StartMission[] allMission;
	public Material StarOn, StarOff;
	private LoadingMissionGui myLoadingMissionGui;
	private WinGui myWinGui;
	private LostGui myLostGui;
	public StartMission currentMissionStart;
	private Quaternion lastRot;
	private Vector3 lastPos;
	private Write myWrite;
	private MapGui myMap;
	private StarsMain starsMain;
	/// <summary>
	/// Holds saved star counts in the same order as Config.AllMissions, refreshed from PlayerPrefs
	/// by SetStarTab.
	/// </summary>
	public int[] tabStar;
	public StartMission TutorialMission;
	private CameraMove myCam;

	[Header("DEBUG")]
	public bool DirectLaunch;
	public StartMission TestMission;
	public bool DontSpawnMission,DirectWin,DirectLost;
	public bool DontSpawnCarPos;
	public bool forceTutorial;
	private GameObject TrafficCars;
    /// <summary>
    /// Maximum speed recorded at mission setup and restored at teardown, only when the mission
    /// overrode it.
    /// </summary>
    private float old_speed;

	// Use this for initialization
	void Awake () 
	{
		if (forceTutorial)
			Config.missionTutorial = true;
		
		// Every lookup is by exact scene object name, so renaming any of these objects makes
		// GetComponent fail here.
		myMap = GameObject.Find ("MapButton").GetComponent<MapGui>();
		// SpawnCar's nearest-respawn search reads allMission[0], so at least one StartMission
		// child is required.
		allMission = GetComponentsInChildren<StartMission> ();
		myLoadingMissionGui = GameObject.Find("LoadingMissionBox").GetComponent<LoadingMissionGui>();
		myWinGui = GameObject.Find("WinBox").GetComponent<WinGui>();
		myLostGui = GameObject.Find("LostBox").GetComponent<LostGui>();
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		starsMain = GameObject.Find("MainStars").GetComponent<StarsMain>();
		myCam = Camera.main.GetComponent<CameraMove>();
		tabStar = new int[Config.AllMissions.Count];
		SetStarTab ();		
		// Find only returns active objects, so after this deactivation a second Find for the same
		// name would return null.
		GameObject.Find ("IASAdvertWinLost").SetActive (false);
	}

	void Start()
	{
		// Assigned before the launch branches because onClickLaunchMission goes on to call
		// SetupMission, which toggles this container.
		TrafficCars = GameObject.Find ("TrafficCarsContainer");
		// Debug path. The test mission starts immediately, and no mission prefab is instantiated
		// because onClickLaunchMission skips that when DirectLaunch is set. DirectWin or
		// DirectLost force the outcome 5 seconds later.
		if(DirectLaunch)
		{
			currentMissionStart = TestMission;
			int pos = Utils.MissionGetPosFromId(currentMissionStart.ID);		
			Config.currentMISSION = Config.AllMissions[pos];
			Config.nbMission = currentMissionStart.nbMission;
			if(DirectWin)
				Invoke ("WinMission",5);
			if(DirectLost)
				Invoke ("LostMission",5);
			
			onClickLaunchMission();
			return;
		}

		if(Config.missionTutorial)
		{
			currentMissionStart = TutorialMission;
			int pos = Utils.MissionGetPosFromId(currentMissionStart.ID);		
			Config.currentMISSION = Config.AllMissions[pos];
			Config.nbMission = currentMissionStart.nbMission;
			onClickLaunchMission();
			return;
		}
		
		// In normal start-up the car is moved to the nearest mission respawn point.
		if(!DontSpawnCarPos && !DontSpawnMission)
            SpawnCar (null, false);
	}

	void SetStarTab()
	{
		for(int i=0;i<Config.AllMissions.Count;i++)
		{
			// Keys look like "mission_7", with 0 when nothing is saved. Changing a mission Id
			// therefore detaches its saved stars.
			tabStar[i] = PlayerPrefs.GetInt("mission_"+Config.AllMissions[i].Id.ToString(),0);
		}
	}

	public void PreLaunchMission(StartMission thisMission)
	{
		// The pose saved here is overwritten again in LaunchLoadingMission after the 1.5-second
		// delay, once physics has been reset.
		Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
		Config.AllControl.SetActive(false);
		Config.showGUI = false;
		Config.MissionStep = 1;
		
		Config.Step = (int)StepGame.LoadingMission;
		
		GetComponent<AudioSource>().Play();
		
		currentMissionStart = thisMission;
		int pos = Utils.MissionGetPosFromId(thisMission.ID);
		
		Config.currentMISSION = Config.AllMissions[pos];
		Config.nbMission = thisMission.nbMission;
		Config.MyPlayer.playerMove.Reset(false);
		
		Invoke("LaunchLoadingMission",1.5f);	
		
		lastRot = Config.MyPlayer.transform.rotation;
		lastPos = Config.MyPlayer.transform.position;
	}

	void LaunchLoadingMission()
	{
		Config.MyPlayer.carPhysics.ResetPhysics();
		lastRot = Config.MyPlayer.transform.rotation;
		lastPos = Config.MyPlayer.transform.position;

		myLoadingMissionGui.showLoadingMission(true,0);
		myWrite.Clear();
	}

	public void onClickLaunchMission()
	{
		// The scene prefab name set below must match the name ClearMission later searches for, or
		// the prefab is never destroyed.
		GoogleAnalytics.Instance.LogScreen("Ingame - Mission "+Config.nbMission);
		Config.MyPlayer.transform.rotation = currentMissionStart.SpawnStart.rotation;
		Config.MyPlayer.transform.position = currentMissionStart.SpawnStart.position;
		myLoadingMissionGui.showLoadingMission(false,0);
		ActiveAllMissions(false);
		Config.Step = (int)StepGame.Normal;
		Config.MissionStep = 2;
		Config.AllControl.SetActive(true);
		Config.showGUI = true;
		
		if(!DirectLaunch)
		{
			GameObject missionObject = (GameObject)Instantiate(Resources.Load("mission/M"+currentMissionStart.ID+"-prefab"));
			missionObject.name = "M"+currentMissionStart.ID+"-prefab";
		}
        
        SetupMission(true);
		myMap.isActive = false;
	}

	public void onClickAbortMission()
	{
		if(Config.Step== (int)StepGame.LoadingMission)
		{
			// Aborting during the 1.5-second wait cancels the pending LaunchLoadingMission, and
			// also every other Invoke queued on this component.
			CancelInvoke();
			SpawnCar(null,false);
			myLoadingMissionGui.showLoadingMission(false,0);
			return;
		}
		
		// Abort from a mission step returns the car to that mission's ReSpawn. From free roam it
		// goes to the nearest one.
		if(Config.MissionStep != 0)
		{
			SpawnCar(currentMissionStart,false);
			ClearMission();
		}
		else
		{
			SpawnCar(null,false);
		}
	}

	void ClearMission()
	{
		GoogleAnalytics.Instance.LogScreen("Ingame - FreeFlight");
		SetupMission(false);
		Destroy(GameObject.Find("M"+currentMissionStart.ID+"-prefab"));
		myMap.isActive = true;
	}
	
	public void SpawnCar(StartMission spawn,bool spawnLastPos)
	{
		// spawnLastPos takes priority over a passed spawn. The spawn test relies on Unity's object
		// truthiness, so a null or destroyed StartMission falls through to the nearest search.
		if(spawnLastPos)
		{
			Config.MyPlayer.transform.rotation = lastRot;
			Config.MyPlayer.transform.position = lastPos;
			
			Camera.main.GetComponent<CameraMove>().currentHeight = lastPos.y+30f;
		}
		else if(spawn)
		{
			Config.MyPlayer.transform.rotation = spawn.ReSpawn.rotation;
			Config.MyPlayer.transform.position = spawn.ReSpawn.position;
			Camera.main.GetComponent<CameraMove>().currentHeight = spawn.ReSpawn.position.y+30f;
		}
		else
		{
			// Respawns whose distance is not under the 10000 starting value are never chosen. If
			// none qualifies, the car goes to allMission[0]'s respawn.
			float disMin = 10000;
			Transform thisRes = allMission[0].ReSpawn;
			foreach(StartMission ms in allMission)
			{
				float distance = Utils.DistanceFast(Config.MyPlayer.transform.position,ms.ReSpawn.position);
				if(distance < disMin)
				{
					disMin = distance;
					thisRes = ms.ReSpawn;
				}
			}
			Config.MyPlayer.transform.rotation = thisRes.rotation;
			Config.MyPlayer.transform.position = thisRes.position;
			Camera.main.GetComponent<CameraMove>().currentHeight = thisRes.position.y+30f;
			
			//default - we are spawning back, just make a quality refresh
			Config.refreshObjectQualityTime = 999f;
		}
		
		//default - refresh object quality
		Config.refreshObjectQualityTime = 999f;
		myWrite.Clear();
		Config.Step = (int)StepGame.Normal;
		Config.MissionStep = 0;
		ActiveAllMissions(true);
		Config.MyPlayer.playerMove.Reset(false);
		Config.AllControl.SetActive(true);
		Config.showGUI = true;
		// Velocities are zeroed after teleporting so the car does not carry momentum into the new
		// position.
		Config.MyPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Config.MyPlayer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}

	public void WinMission()
	{
		Config.Step = (int)StepGame.Win;
		// Only the win path sets MissionStep to 3. LostMission leaves MissionStep unchanged, and
		// onClickLostEndRetry relies on that.
		Config.MissionStep = 3;
		
		myWinGui.showWin(true);
		Config.MyPlayer.playerMove.Reset(true);
		Config.AllControl.SetActive(false);
		Config.showGUI = false;
		
		Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
	}

	public void onClickWinEndMission()
	{	
		Config.MyPlayer.carPhysics.ResetPhysics();
		myWinGui.showWin(false);
		ClearMission();
		
		myWrite.Clear();
		Config.Step = (int)StepGame.Normal;
		Config.MissionStep = 0;
		ActiveAllMissions(true);
		Config.AllControl.SetActive(true);
		Config.showGUI = true;
		
		// Vector3.zero and Quaternion.identity act as "no override" markers. Each is reset after
		// use so a later win does not reapply it.
		if(Config.ForcePositionCopter != Vector3.zero)
		{
			Config.MyPlayer.transform.position = Config.ForcePositionCopter;
			Camera.main.GetComponent<CameraMove>().currentHeight = Config.MyPlayer.transform.position.y+30f;
			Config.ForcePositionCopter = Vector3.zero;
		}
		
		if(Config.ForceRotationCopter != Quaternion.identity)
		{
			Config.MyPlayer.transform.rotation = Config.ForceRotationCopter;
			Config.ForceRotationCopter = Quaternion.identity;
		}
		
		//default - refresh object quality
		Config.refreshObjectQualityTime = 999f;
	}

	public void LostMission()
	{
		Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
		Config.Step = (int)StepGame.MissionLost;
		
		Config.AllControl.SetActive(false);
		Config.showGUI = false;
		Config.MyPlayer.playerMove.Reset(false);
		
		myLostGui.showLost(true);
	}

	public void onClickLostEndRetry()
	{
		Config.MyPlayer.carPhysics.ResetPhysics();
		myLostGui.showLost(false);
		
		// A loss during a mission (MissionStep 1 or 2) relaunches it. A loss in free roam only
		// respawns.
		if(Config.MissionStep != 0)
		{
			RetryMission();
		}
		else
		{
			SpawnCar(null,false);
		}
	}

	public void onClickLostEndAbort()
	{
		Config.MyPlayer.carPhysics.ResetPhysics();
		myLostGui.showLost(false);
		onClickAbortMission();
	}

	public void onClickRetryMission()
	{
		Config.MyPlayer.carPhysics.ResetPhysics();
		myWinGui.showWin(false);
		RetryMission();
	}

	/// <summary>
	/// ClearMission destroys the prefab and restores overrides, then the loading box reopens
	/// straight away without the 1.5-second delay. currentMissionStart is kept, so the same mission
	/// launches again.
	/// </summary>
	void RetryMission()
	{
		ClearMission();
		Config.MissionStep = 1;
		Config.Step = (int)StepGame.LoadingMission;
		LaunchLoadingMission();
	}

	/// <summary>
	/// The warning shows for 1.8 seconds before the loading box opens in mode 1, the refuel
	/// variant.
	/// </summary>
	public void LoadingRefuel()
	{
		Config.AllControl.SetActive(false);
		Config.showGUI = false;
		Config.Step = (int)StepGame.LoadingFuel;
		Config.MyPlayer.playerMove.Reset(false);
		myWrite.ecrireLimit(true,"Need gas !");
		Invoke("LoadingFuelStart",1.8f);
	}

	void LoadingFuelStart()
	{
		myWrite.ecrireLimit(false,"");
		myLoadingMissionGui.showLoadingMission(true,1);
	}

	public void onClickLoadingRefuelEnd()
	{
		myLoadingMissionGui.showLoadingMission(false,1);
		Config.Step = (int)StepGame.Normal;
		// Finishing a refuel always sets MissionStep to 0, whatever step was active before.
		Config.MissionStep = 0;
		Config.AllControl.SetActive(true);
		Config.showGUI = true;
	}

	void ActiveAllMissions(bool yes)
	{
		if(yes)
		{
			// Stars are re-read before markers reappear so stars earned in the last mission show
			// immediately.
			SetStarTab();
			foreach(StartMission m in allMission)
				m.gameObject.SetActive(true);
		}else
		{
			foreach(StartMission m in allMission)
				m.gameObject.SetActive(false);
		}
		starsMain.ActiveAllStars(yes);
	}

    void SetupMission(bool setup)
    {
        if (setup)
        {
            // Captured before the Speed_M override so teardown can put back the car's own limit.
            old_speed = Config.MyPlayer.carPhysics.GetMaxspeed();

            if (currentMissionStart.DisableTrafficCar)
                TrafficCars.SetActive(false);
            else
                TrafficCars.SetActive(true);

            if (currentMissionStart.HideObject_M != null)
            {
                foreach (GameObject g in currentMissionStart.HideObject_M)
                    g.SetActive(false);
            }
            // A zero Speed_M or CamAngleY means the mission keeps the default. Teardown checks the
            // same fields, so only changed settings are undone.
            if (currentMissionStart.Speed_M != 0)
                Config.MyPlayer.carPhysics.SetMaxspeed(currentMissionStart.Speed_M);

            if (currentMissionStart.CamAngleY != 0)
                myCam.AngleDefault = currentMissionStart.CamAngleY;

            return;
        }

        //Feee flight
        if (currentMissionStart.HideObject_M != null)
        {
            foreach (GameObject g in currentMissionStart.HideObject_M)
                g.SetActive(true);
        }

        if (currentMissionStart.Speed_M != 0)
            Config.MyPlayer.carPhysics.SetMaxspeed(old_speed);

        TrafficCars.SetActive(true);

        if (currentMissionStart.CamAngleY != 0)
            myCam.AngleDefault = 8f;
    }
}
