/*
 * Rebuilds the global mission catalogue in Config.AllMissions as twenty OneMission records with
 * Ids 1 to 20, added in ascending Id order. ManageMission.Awake sizes its star table from
 * Config.AllMissions.Count, so this must run first. ManageMission then finds a record through
 * Utils.MissionGetPosFromId and keys saved progress on each Id. Each record carries a mission
 * Type, star thresholds with their comparison symbols and unit, title and briefing text, and
 * Type-specific opt values.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InitMissions
{
	public static void setAllMissions()
	{
		// An existing list is emptied rather than replaced, so any other holder of the same list
		// reference sees the new contents.
		if (Config.AllMissions != null)
		{
			if (Config.AllMissions.Count > 0)
				Config.AllMissions.Clear ();
		}
		else
			Config.AllMissions = new List<OneMission>();
		
		// The first mission is an arrival-against-the-clock run: star2 of 75 is paired with
		// starsigne2 ">" on a "Timeleft" readout in seconds, and opt1 is 130. None of the missions
		// of this Type set star3, which stays at whatever OneMission initialises.
		OneMission m = new OneMission();
		m.Id = 1;
		m.Type = (int)TypeMission.TimeFirstCheck;
		m.star2 = 75;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = "=";
		m.line1 = "First Meet";
		m.line2 = "Go to the downtown Coffee";
		m.introCam1 = "Go to the Coffee";
		m.introCam2 = "to join Bobby";
		m.introCam3 = "Hurry up but drive safely";
		m.opt1 = 130;
		Config.AllMissions.Add(m);
		
		// Missions 2 and 12 both use MaxDistOppo, and their opt1/opt2 copy star3/star2 (25/30
		// here, 25/35 there). Change each pair together if they must stay in step.
		m = new OneMission();
		m.Id = 2;
		m.Type = (int)TypeMission.MaxDistOppo;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 25;
		m.star2 = 30;
		m.starmsg = "Max Distance";
		m.starunite = "m";
		m.starsigne3 = "=";
		m.line1 = "Follow Bobby";
		m.line2 = "Follow the Car of bobby";
		m.introCam1 = "Try to follow the car !";
		m.introCam2 = "Don't get outrun";
		m.introCam3 = "Go !";
		m.opt1 = 25;
		m.opt2 = 30;
		Config.AllMissions.Add(m);
		
		// Missions 3, 10 and 19 are TimeCheck slaloms with opt1 0 and only star2 set (48, 68, 63).
		// Mission 6 uses the same Type with opt1 1.
		m = new OneMission();
		m.Id = 3;
		m.Type = (int)TypeMission.TimeCheck;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star2 = 48;
		m.starmsg = "Time";
		m.starunite = "sec";
		m.opt1 = 0;
		m.line1 = "Performance Interview";
		m.line2 = "Finish the Slalom";
		m.introCam1 = "Finish the course";
		m.introCam2 = "as fast as possible";
		m.introCam3 = "Don't touch the cones !";
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 4;
		m.Type = (int)TypeMission.TimeFirstCheck;
		m.star2 = 5;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = "=";
		m.line1 = "First Job";
		m.line2 = "Go help your new gang";
		m.introCam1 = "Your gang are robbing a bank";
		m.introCam2 = "Go and pick them up";
		m.introCam3 = "Hurry up, cops are comming";
		m.opt1 = 70;
		Config.AllMissions.Add(m);
		
		// Missions 5 and 17 share the AvoidCop settings, a "%" readout with star3 20 and star2 60,
		// so on this readout the three-star threshold is below the two-star one.
		m = new OneMission();
		m.Id = 5;
		m.Type = (int)TypeMission.AvoidCop;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 20;
		m.star2 = 60;
		m.starmsg = "Arrest";
		m.starunite = "%";
		m.line1 = "Shake off the cops";
		m.line2 = "Put Bobby in a safe place";
		m.introCam1 = "Try to shake off the cops";
		m.introCam2 = "You have to outrun them";
		m.introCam3 = "Go !";
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 6;
		m.Type = (int)TypeMission.TimeCheck;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star2 = 70;
		m.starmsg = "Time";
		m.starunite = "sec";
		m.opt1 = 1;
		m.line1 = "Pimp my ride";
		m.line2 = "Finish the Slalom";
		m.introCam1 = "Your car has been Pimp";
		m.introCam2 = "Speed is very high (240 km/h)";
		m.introCam3 = "Good luck !";
		Config.AllMissions.Add(m);
		
		// Missions 7 and 15 are identical Ranking records apart from Id. Positions 1 and 2 are
		// matched with "=" and opt2 is 4.
		m = new OneMission();
		m.Id = 7;
		m.Type = (int)TypeMission.Ranking;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 1;
		m.star2 = 2;
		m.starsigne3 = "=";
		m.starsigne2 = "=";
		m.starmsg = "Position";
		m.starunite = "";
		m.opt1 = 1;
		m.opt2 = 4;
		m.line1 = "Race Opponent";
		m.line2 = "Finish the Race";
		m.introCam1 = "Be the first or the second";
		m.introCam2 = "Don't miss the checkpoints";
		m.introCam3 = "And get some money !";
		Config.AllMissions.Add(m);
		
		// TimeArrest missions (8 and 13) use ">" for both thresholds and put star3 above star2
		// (60/30, 80/40), so more time left earns more stars.
		m = new OneMission();
		m.Id = 8;
		m.Type = (int)TypeMission.TimeArrest;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 60;
		m.star2 = 30;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = ">";
		m.line1 = "Dirty Traitor";
		m.line2 = "Chase and arrest the car";
		m.introCam1 = "There is a traitor in the gang";
		m.introCam2 = "He has stolen a lot of money";
		m.introCam3 = "Chase and arrest him";
		m.opt1 = 160;
		Config.AllMissions.Add(m);
		
		// FollowCopter is the only Type here that sets opt3. Its opt1/opt2 again mirror
		// star3/star2 (35/50).
		m = new OneMission();
		m.Id = 9;
		m.Type = (int)TypeMission.FollowCopter;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 35;
		m.star2 = 50;
		m.starmsg = "Max Distance";
		m.starunite = "m";
		m.line1 = "Copter Chase";
		m.line2 = "Follow the traitor in the copter";
		m.introCam1 = "The traitor is in the copter";
		m.introCam2 = "Follow the copter";
		m.introCam3 = "Don't get outrun";
		m.opt1 = 35;
		m.opt2 = 50;
		m.opt3 = 1;
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 10;
		m.Type = (int)TypeMission.TimeCheck;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star2 = 68;
		m.starmsg = "Time";
		m.starunite = "sec";
		m.opt1 = 0;
		m.line1 = "Mountain Slalom";
		m.line2 = "Finish the Slalom";
		m.introCam1 = "Finish the course";
		m.introCam2 = "as fast as possible";
		m.introCam3 = "Don't touch the cones !";
		Config.AllMissions.Add(m);
		
		// Mission 11 is the only record with HasSB set to true. Its thresholds use ">=", so 10 or
		// more destroyed cars meets star3 and 7 or more meets star2.
		m = new OneMission();
		m.Id = 11;
		m.Type = (int)TypeMission.DestroyCar;
		m.HasSB = true;
		m.TypeSB = 0;
		m.star3 = 10;
		m.star2 = 7;
		m.starmsg = "Destroyed Cars";
		m.starunite = "";
		m.starsigne3 = ">=";
		m.starsigne2 = ">=";
		m.line1 = "The Diversion";
		m.line2 = "Destroy traffic cars to create a diversion";
		m.introCam1 = "Destroy traffic cars";
		m.introCam2 = "to distract the police";
		m.introCam3 = "and create a diversion";
		m.opt1 = 100;
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 12;
		m.Type = (int)TypeMission.MaxDistOppo;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 25;
		m.star2 = 35;
		m.starmsg = "Max Distance";
		m.starunite = "m";
		m.starsigne3 = "=";
		m.line1 = "Escort Boss";
		m.line2 = "Follow the car of the Boss";
		m.introCam1 = "Escort the boss";
		m.introCam2 = "to his second home";
		m.introCam3 = "Go !";
		m.opt1 = 25;
		m.opt2 = 35;
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 13;
		m.Type = (int)TypeMission.TimeArrest;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 80;
		m.star2 = 40;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = ">";
		m.line1 = "Theft Auto";
		m.line2 = "Arrest and theft the car";
		m.introCam1 = "The boss want a new car";
		m.introCam2 = "Arrest and theft";
		m.introCam3 = "the red car";
		m.opt1 = 110;
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 14;
		m.Type = (int)TypeMission.TimeFirstCheck;
		m.star2 = 30;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = "=";
		m.line1 = "Airplane Rescue";
		m.line2 = "Go to the airplane to get the money";
		m.introCam1 = "Go fast to the airplane";
		m.introCam2 = "And get back the money bag";
		m.introCam3 = "Hurry up there is a fire";
		m.opt1 = 180;
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 15;
		m.Type = (int)TypeMission.Ranking;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 1;
		m.star2 = 2;
		m.starsigne3 = "=";
		m.starsigne2 = "=";
		m.starmsg = "Position";
		m.starunite = "";
		m.opt1 = 1;
		m.opt2 = 4;
		m.line1 = "Race Opponent";
		m.line2 = "Finish the Race";
		m.introCam1 = "Be the first or the second";
		m.introCam2 = "Don't miss the checkpoints";
		m.introCam3 = "And get some money !";
		Config.AllMissions.Add(m);
		
		// Here star3 (2) is above star2 (1) and both use "=", so the count of collected stars must
		// match the threshold exactly.
		m = new OneMission();
		m.Id = 16;
		m.Type = (int)TypeMission.ObstacleCourse;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 2;
		m.star2 = 1;
		m.starmsg = "Stars collected";
		m.starsigne3 = "=";
		m.starsigne2 = "=";
		m.starunite = "";
		m.line1 = "Obstacle Course";
		m.line2 = "Finish the course";
		m.introCam1 = "Get the stars";
		m.introCam2 = "and finish the obstacle course";
		m.introCam3 = "without crashing";
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 17;
		m.Type = (int)TypeMission.AvoidCop;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star3 = 20;
		m.star2 = 60;
		m.starmsg = "Arrest";
		m.starunite = "%";
		m.line1 = "Speed Radar";
		m.line2 = "Shake off the cops";
		m.introCam1 = "Speed checked by radar";
		m.introCam2 = "Try to shake off the cops";
		m.introCam3 = "You have to outrun them";
		Config.AllMissions.Add(m);
		
		// The "<=" signs mean fewer violations is better: 2 or fewer meets star3 and 4 or fewer
		// meets star2.
		m = new OneMission();
		m.Id = 18;
		m.Type = (int)TypeMission.AvoidAccident;
		m.star3 = 2;
		m.star2 = 4;
		m.starmsg = "Violation";
		m.starunite = "";
		m.starsigne2 = "<=";
		m.starsigne3 = "<=";
		m.line1 = "Boss Driver";
		m.line2 = "Drive the boss to his home";
		m.introCam1 = "Your are the boss driver";
		m.introCam2 = "Take him to his home";
		m.introCam3 = "Don't commit violations";
		Config.AllMissions.Add(m);
		
		m = new OneMission();
		m.Id = 19;
		m.Type = (int)TypeMission.TimeCheck;
		m.HasSB = false;
		m.TypeSB = 0;
		m.star2 = 63;
		m.starmsg = "Time";
		m.starunite = "sec";
		m.opt1 = 0;
		m.line1 = "Performance Interview";
		m.line2 = "Finish the Slalom";
		m.introCam1 = "Finish the course";
		m.introCam2 = "as fast as possible";
		m.introCam3 = "Don't touch the cones !";
		Config.AllMissions.Add(m);
		
		// The last mission is the only TimeFirstCheck record that sets star3 and opt2. Its
		// thresholds use ">" on both, with star3 35 above star2 20.
		m = new OneMission();
		m.Id = 20;
		m.Type = (int)TypeMission.TimeFirstCheck;
		m.star3 = 35;
		m.star2 = 20;
		m.starmsg = "Timeleft";
		m.starunite = "sec";
		m.starsigne2 = ">";
		m.starsigne3 = ">";
		m.line1 = "The end";
		m.line2 = "Go into hiding";
		m.introCam1 = "Bobby has been arrested";
		m.introCam2 = "Take all the evidences";
		m.introCam3 = "Go to the second home";
		m.opt1 = 180;
		m.opt2 = 1;
		Config.AllMissions.Add(m);
	}
}
