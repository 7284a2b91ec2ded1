// MainMenu: the hangar (MainMenuController1 with its pop-ups), or with --grid-menu the grid layout
// (MainMenuController).
using UnityEngine;

namespace Example
{
	public static class Menus
	{
		public static void BuildHangar()
		{
			Scenes.MainCamera(null, Vector3.zero);
			Scenes.Make("MissionGenerator", null, Vector3.zero, typeof(MissionGenerator)).GetComponent<MissionGenerator>().missionJSON = (TextAsset)Resources.Load("missions");
		}

		public static void BuildGrid()
		{
			BuildHangar();
		}
	}
}
