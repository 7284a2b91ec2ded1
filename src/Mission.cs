/// <summary>
/// One mission of the mission file. Every value is kept as the text the file holds; callers parse
/// the numbers they need.
/// </summary>
public class Mission {

	public string aeroportoInicial;
	public string aeroportoFinal;
	public string takeoffRunway;
	public string direction;
	public string landingRunway;
	public string engineFail;
	public string wheater;
	public string missionDistance;
	public string reward;
	public string fuel;
	public MissionPlane missionPlane;

	/// <summary>Names the mission in log lines.</summary>
	public override string ToString() {
		return aeroportoInicial + " runway " + direction + " to " + aeroportoFinal;
	}
}
