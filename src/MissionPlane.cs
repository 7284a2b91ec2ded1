using System.Collections;

/// <summary>
/// A plane of the mission file: its prefab, display name, price and group, the store item that
/// sells it, and its missions in file order.
/// </summary>
public class MissionPlane {

	public string prefabName;
	public string name;
	public string price;
	public string group;
	public string bundleId;
	public ArrayList missions = new ArrayList();

	/// <summary>Names the plane in log lines.</summary>
	public override string ToString() {
		return prefabName;
	}
}
