// The scenes and prefabs the scripts load by name, built the way the scripts expect to find them.
// Art is blank: objects carry renderers, materials, clips and meshes that draw and play nothing.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		static bool prefabsMade;

		/// <summary>Registers Splash, Loading, MainMenu (the hangar, or the grid layout) and CenaBoeing.</summary>
		public static void Register(bool gridMenu)
		{
			if (!prefabsMade)
			{
				prefabsMade = true;
				Prefabs.Register();
			}
			EngineLoop.RegisterScene("Splash", BuildSplash);
			EngineLoop.RegisterScene("Loading", BuildLoading);
			EngineLoop.RegisterScene("MainMenu", gridMenu ? (Action)Menus.BuildGrid : Menus.BuildHangar);
			EngineLoop.RegisterScene("CenaBoeing", Flight.Build);
		}

		/// <summary>The one helper: an object under parent at a local position, with the given scripts.</summary>
		public static GameObject Make(string name, Transform parent, Vector3 at, params Type[] scripts)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = at;
			foreach (Type t in scripts) go.AddComponent(t);
			return go;
		}

		/// <summary>An NGUI button: its tap (OnClick) calls function on target (itself when null).</summary>
		public static GameObject Button(string name, Transform parent, GameObject target, string function, params Type[] scripts)
		{
			GameObject go = Make(name, parent, Vector3.zero, scripts);
			go.AddComponent<UIButton>();
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return go;
		}

		public static Material Blank(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }

		public static Camera MainCamera(Transform parent, Vector3 at)
		{
			GameObject go = Make("Main Camera", parent, at, typeof(Camera));
			go.tag = "MainCamera";
			return go.GetComponent<Camera>();
		}

		static void BuildSplash()
		{
			MainCamera(null, Vector3.zero);
			Make("Splash", null, Vector3.zero, typeof(SplashController));
			GameObject unibill = Make("Unibill", null, Vector3.zero, typeof(UnibillController), typeof(InAppManager), typeof(AircraftPurchaseController));
			unibill.GetComponent<AircraftPurchaseController>().listOfFreeAircrafts = new[] { InAppManager.PREFAB_NAME_CESSNA172 };
		}

		static void BuildLoading()
		{
			MainCamera(null, new Vector3(0, 0, -10)).orthographic = true;
			GameObject loading = Make("Loading", null, new Vector3(0, 0, 5), typeof(LoadingScene));
			LoadingScene scene = loading.GetComponent<LoadingScene>();
			scene.completion = Make("Completion", loading.transform, Vector3.zero, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			scene.completionCena = Make("CompletionScene", loading.transform, new Vector3(0, -1, 0), typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			scene.completionBar = Make("Bar", loading.transform, new Vector3(0, -2, 0), typeof(MeshRenderer));
		}
	}
}
