/// <summary>
/// One story mission as InitMissions describes it: its star thresholds and goal texts, the
/// loading box lines and the intro lines. opt1..opt3 mean what the mission Type says.
/// </summary>
public class OneMission
{
	public int Id;

	public int Type;

	public bool HasSB;

	public int TypeSB;

	public float star2;

	public float star3;

	public string starmsg;

	public string starunite;

	// A lower value is better unless a mission says otherwise, e.g. "20 % or less".
	public string starsigne2 = "<=";

	public string starsigne3 = "<=";

	public string line1;

	public string line2;

	public string introCam1;

	public string introCam2;

	public string introCam3;

	public float opt1;

	public float opt2;

	public float opt3;
}
