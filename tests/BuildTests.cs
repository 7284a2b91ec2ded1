using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
	[Fact]
	public void ShippedMissionFileLoadsSixteenPlanesOfSixMissions()
	{
		StartToMenu();
		ArrayList planes = MissionGenerator.loadMissionFile();
		Assert.Equal(16, planes.Count);
		Assert.All(planes.Cast<MissionPlane>(), p => Assert.Equal(6, p.missions.Count));
		MissionPlane boeing = planes.Cast<MissionPlane>().Single(p => p.prefabName == InAppManager.PREFAB_NAME_BOEING_747);
		Assert.Equal("Boeing 747-400", boeing.name);
		Assert.Equal("40000", boeing.price);
		Assert.Equal("Comercial", boeing.group);
		Assert.Same(boeing, ((Mission)boeing.missions[0]).missionPlane);
	}
}
