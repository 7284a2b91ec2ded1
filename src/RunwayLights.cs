/*
 * Builds and sizes a set of runway light objects as children of this object: left and right edge
 * rows, a center row, light bars at each runway end, and two strips of blink lights with one
 * larger blink light beyond each strip. Start picks a quality level from the processor count and
 * then calls StartingLights every 0.1 s. That method either erases or rebuilds on request in the
 * editor, or at runtime waits for an Aircraft, builds once, hands the blink positions to a
 * RunwayManager and schedules startManager, which disables this component and stops the polling.
 * The builders fill the light arrays, reescaleAndReposition resizes and lifts what they hold, and
 * destroyAllData empties them. Every builder after makeLights places lights relative to listLeft's
 * last entry, so makeLights must run first.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Unity call this component's messages, such as Start, in the editor as
/// well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class RunwayLights : MonoBehaviour {

	/// <summary>
	/// Null until StartingLights assigns it: from cameras on an editor rebuild, or from the first
	/// Aircraft found at runtime. While it is null, the runtime build is held back.
	/// </summary>
	private GameObject aircraft;
	public GameObject cameras;
	public GameObject light;
	public GameObject lightGreen;
	public GameObject lightBlink;
	public GameObject lightRed;
	public bool recreate;
	/// <summary>
	/// posY is the y given to new lights and is reassigned by reescaleAndReposition as a blend of
	/// minimumPosY and maximumPosY.
	/// </summary>
	private float posY;
	private float minimumPosY;
	private float maximumPosY;
	/// <summary>
	/// 0 until the first runway build once the aircraft is known, then 1, so that build happens a
	/// single time.
	/// </summary>
	private int ctd;
	public bool createInEditMode;
	public bool eraseInEditMode;
	/// <summary>
	/// 0 builds every light; 1 and 2 replace most slots with empty GameObjects to cut the number of
	/// rendered lights.
	/// </summary>
	private int quality;
	private GameObject blinkLight;
	private GameObject blinkTakeOffLight;
	private RunwayManager manager;
	/// <summary>
	/// Fixed capacities: makeLights clamps its counts to 100, and blinkLightQtde must stay at or
	/// below 50 for the blink arrays.
	/// </summary>
	private GameObject[] listLeft = new GameObject[100];
	private GameObject[] listRight = new GameObject[100];
	private GameObject[] listCenter = new GameObject[100];
	private GameObject[] listLandingLights = new GameObject[100];
	private GameObject[] listBlinkLight = new GameObject[50];
	private GameObject[] listBlinkTakeoffLight = new GameObject[50];
	private GameObject[] listTakeoffLights = new GameObject[100];
	public int maxLightsLeftRight = 100;
	public int maxLightsCenter = 100;
	public float distanceLeftRight = 15f;
	public float distanceCenter = 20f;
	public float distanceFromCenter = 20f;
	/// <summary>
	/// maxScale is a fixed upper clamp; maximumScale is a second, inspector-set clamp, so the
	/// smaller of the two wins.
	/// </summary>
	private float minScale = 3f;
	private float maxScale = 6f;
	public float maximumScale = 6f;
	public int blinkLightQtde = 20;
	/// <summary>
	/// Number of lights in the two side bars at each runway end; the other bar sizes are derived
	/// from it.
	/// </summary>
	private int qtdeGreenLights = 20;
	/// <summary>
	/// Reference distance for scaling; it is replaced by a measured value only when
	/// createInEditMode triggers a rebuild.
	/// </summary>
	private float distance = 99999f;
	public bool inEditMode = true;

	// Use this for initialization
	void Start () {

		ctd = 0;
		
		// Example: 4 cores give quality 0, 2 cores give 1, and a single core gives 2.
		if(SystemInfo.processorCount > 2) quality = 0;
		else if (SystemInfo.processorCount == 2) quality = 1;
		else quality = 2;
		
		// Polls instead of building in Start so that the build can wait for an Aircraft to exist;
		// startManager cancels this.
		InvokeRepeating("StartingLights",0.1f, 0.1f);
	}
	
	/// <summary>
	/// Sets the scale and replaces only the local y, keeping the light's x and z slot on the
	/// runway.
	/// </summary>
	void updateGameobject(GameObject g, Vector3 newScale, float posY)
	{
		g.transform.localScale = newScale;
		Vector3 position = g.transform.localPosition;
		position.y = posY;
		g.transform.localPosition =  position;
	}

	/// <summary>
	/// Runs once, 0.1 s after the runtime build, giving the CombineChildren added there that time
	/// before it is removed. Disabling this component and cancelling the invoke end all further
	/// rescaling.
	/// </summary>
	void startManager () {
		
		CombineChildren combine = gameObject.GetComponent<CombineChildren>();
		// Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls in
		// destroyAllData.
		if(combine != null) Destroy(gameObject.GetComponent<CombineChildren>());
		
		manager.startSearchForMeshes();
		gameObject.GetComponent<RunwayLights>().enabled = false;
		CancelInvoke("StartingLights");
	}

	/// <summary>
	/// Called every 0.1 s. The two editor flags are one-shot: each is cleared as soon as it is
	/// acted on.
	/// </summary>
	void StartingLights () {
		
		if(eraseInEditMode)
		{
			eraseInEditMode = false;
			destroyAllData();
		}

		if(createInEditMode) {

			aircraft = cameras;
			// Measures from the parent to the camera object; reescaleAndReposition divides by this
			// value.
			distance = Vector3.Distance(transform.parent.transform.position, aircraft.transform.position);
			createInEditMode = false;
			destroyAllData();
	        makeLights();
			makeLandingLights();
			makeTakeoffLights();
			makeBlinkLight();
			makeBlinkTakeoffLight();
			reescaleAndReposition(); 
		}

		// In edit mode nothing below runs, so no manager is created and nothing is combined.
		if(inEditMode) return;

		// Finding the aircraft only records it; the build waits for the next tick.
		if (aircraft == null)
		{
			Aircraft ac = FindObjectOfType<Aircraft>();
			if(ac != null){
				aircraft = ac.gameObject;
			}
			return;
		}
		else{
		 	// recreate is overwritten on every tick, so it is true only on the first tick that has
		 	// an aircraft.
		 	recreate = ctd == 0 ? true : false;
			ctd = 1;
		}

		if(recreate) {

			recreate = false;
	        destroyAllData();
	        makeLights();
			makeLandingLights();
			makeTakeoffLights();
			makeBlinkLight();
			makeBlinkTakeoffLight();
			
			// The manager is added fresh after each build, and Init runs before any light is
			// registered with it.
			manager = gameObject.AddComponent<RunwayManager>();
			manager.Init();

			// Reads the first blinkLightQtde entries of both blink arrays, which hold 50 each, so
			// a larger count would index past their end.
			for(int i = 0; i < blinkLightQtde; i++)
			{
				manager.addBlinkLight(listBlinkLight[i].transform.position);
				manager.addBlinkLightTakeoff(listBlinkTakeoffLight[i].transform.position);
			}

			manager.blinkLight = blinkLight;
			manager.blinkTakeOffLight = blinkTakeOffLight;

			// The object is marked to be destroyed after optimizing, and startManager removes this
			// component again 0.1 s later.
			CombineChildren combine = gameObject.AddComponent<CombineChildren>();
			combine.destroyAfterOptimized = true;

			 Invoke("startManager", 0.1f);
		}
		
		// Runs on every tick after the build, until startManager disables this component.
		reescaleAndReposition();
		
	}
	
	/// <summary>
	/// Sets each light's scale from how far it lies from the reference point, then sets its height
	/// from that scale. It dereferences the edge, landing and blink entries without null checks, so
	/// every builder must have run first.
	/// </summary>
	void reescaleAndReposition()
	{
		// dist is the distance from the camera object to its own parent, used as the current
		// viewing distance.
		float dist = Vector3.Distance(cameras.transform.position, cameras.transform.parent.transform.position);
		float distanceR = 20f;
		
		for(int i = 0; i < maxLightsLeftRight; i++)
		{
			GameObject left = listLeft[i];
			GameObject right = listRight[i];
			GameObject center = listCenter[i];

			// While dist and distance are non-zero, dist/distance cancels against distanceR,
			// leaving scale = minScale + |z - distance| / distanceLeftRight. Example: z = 30,
			// distance = 60 and distanceLeftRight = 15 give 3 + 30/15 = 5, which stays under the
			// clamp of 6.
			float reference =  Mathf.Abs(left.transform.localPosition.z - distance) * dist / distance;
			distanceR = distanceLeftRight * dist/distance;
		
			
			float scale = minScale + reference / distanceR;
			
			if(scale > maxScale) scale = maxScale;
			
			if(scale > maximumScale) scale = maximumScale;
			
			Vector3 newScale = new Vector3(scale, scale, 1);
			
			// scale/15 maps the clamped scale into the blend from minimumPosY to maximumPosY, so
			// larger lights sit higher.
			posY = Mathf.Lerp(minimumPosY, maximumPosY, (scale/15f));	
			
			updateGameobject(left, newScale, posY);
			updateGameobject(right, newScale, posY);

			// Multiplies by distanceCenter*dist/distance/distanceCenter, which is dist/distance.
			// Example: dist 30 and distance 60 halve the edge scale for the center light.
			distanceR = distanceCenter * dist/distance;
			scale *= distanceR/distanceCenter;
			newScale = new Vector3(scale, scale, 1);
			// makeLights leaves center slot 0 and every slot from maxLightsCenter-1 upward empty,
			// hence the null check.
			if(center != null) updateGameobject(center, newScale, posY);
		}
		
		// Only the first qtdeGreenLights entries, the side bars, are rescaled; the remaining
		// landing entries keep their build scale.
		for(int i = 0; i < qtdeGreenLights; i++)
		{
			GameObject left = listLandingLights[i];
			float reference =  Mathf.Abs(left.transform.localPosition.z - distance) * dist / distance;
			distanceR = distanceFromCenter * dist/distance;
			float scale = minScale + reference / (distanceR);
			if(scale > maxScale) scale = maxScale;
			if(scale > maximumScale) scale = maximumScale;
			Vector3 newScale = new Vector3(scale, scale, 1);
			posY = Mathf.Lerp(minimumPosY, maximumPosY, (scale/15f));	
			updateGameobject(left, newScale, posY);
		}
		
		for(int i = 0; i < blinkLightQtde; i++)
		{
			GameObject left = listBlinkLight[i];
			float reference =  Mathf.Abs(left.transform.localPosition.z - distance) * dist / distance;
			distanceR = distanceLeftRight * dist/distance;
			// Blink strips start at 6 and grow by one unit per 30 of reference before the maxScale
			// clamp, and use their own height curve: 3 plus the blend at scale/72.
			float scale = 6f + reference / 30f;
			if(scale > maxScale) scale = maxScale;
			
			Vector3 newScale = new Vector3(scale, scale, 1);
			posY = 3 + Mathf.Lerp(minimumPosY, maximumPosY, (scale/72f));	
			updateGameobject(left, newScale, posY);
		}

		// The single blink lights grow with viewing distance without a clamp: dist 300 gives 6 +
		// 300/150 = 8. blinkTakeOffLight is assumed to exist whenever blinkLight does, because
		// both are built in the same sequence.
		if(blinkLight != null) {

			float scale = 6f + dist / 150f;
			Vector3 newScale = new Vector3(scale, scale, 1);
			posY = 3 + Mathf.Lerp(minimumPosY, maximumPosY, (scale/72f));
			updateGameobject(blinkLight, newScale, posY);	
			updateGameobject(blinkTakeOffLight, newScale, posY);	
		}

		for(int i = 0; i < blinkLightQtde; i++)
		{
			GameObject left = listBlinkTakeoffLight[i];
			float reference =  Mathf.Abs(left.transform.localPosition.z - distance) * dist / distance;
			distanceR = distanceLeftRight * dist/distance;
			float scale = 6f + reference / 30f;
			if(scale > maxScale) scale = maxScale;
			
			Vector3 newScale = new Vector3(scale, scale, 1);
			posY = 3 + Mathf.Lerp(minimumPosY, maximumPosY, (scale/72f));	
			updateGameobject(left, newScale, posY);
		}

		// Scans 56 slots, but makeTakeoffLights fills 46 (20 + 6 + 10 + 5 pairs), so the null
		// check skips the rest.
		for(int i = 0; i < qtdeGreenLights+36; i++)
		{
			GameObject left = listTakeoffLights[i];
			if(left == null) continue;
			float reference =  Mathf.Abs(left.transform.localPosition.z - distance) * dist / distance;
			 distanceR = distanceFromCenter * dist/distance;
			float scale = minScale + reference / distanceR;
			if(scale > maxScale) scale = maxScale;
			if(scale > maximumScale) scale = maximumScale;
			Vector3 newScale = new Vector3(scale, scale, 1);
			posY = Mathf.Lerp(minimumPosY, maximumPosY, (scale/15f));	
			updateGameobject(left, newScale, posY);
		}
		
	}

	/// <summary>
	/// Lays the far-end blink strip along the centerline, beyond the last edge light. With
	/// distanceLeftRight 15 the step is 3: lights sit at lastZ+6, lastZ+9 and so on up to lastZ+63
	/// for 20 lights.
	/// </summary>
	void makeBlinkTakeoffLight()
	{
		GameObject lastLeftLight = listLeft[maxLightsLeftRight-1];
		float dist = distanceLeftRight/5;
		Vector3 position = new Vector3(0, posY, lastLeftLight.transform.localPosition.z+(dist*2));
		Vector3 scale = new Vector3(6, 2, 1);

		for(int i = 0; i < blinkLightQtde; i++)
		{
			GameObject lightIns = (GameObject) Instantiate(lightBlink, Vector3.zero, transform.rotation);
			
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			lightIns.isStatic = false;
			
			listBlinkTakeoffLight[i] = lightIns;
			
			position.z += dist;
		}
		
		// The single light goes one step past the strip, at lastZ+66 in the example, and is wider
		// and taller (6 by 6).
		blinkTakeOffLight = (GameObject) Instantiate(lightBlink, Vector3.zero, transform.rotation);
		blinkTakeOffLight.isStatic = false;
		Transform parentBlink = transform;
		blinkTakeOffLight.transform.parent = parentBlink;
		blinkTakeOffLight.layer = parentBlink.gameObject.layer;
		blinkTakeOffLight.transform.localPosition = position;
		blinkTakeOffLight.transform.localScale = new Vector3(6, 6, 1);
		// Its local position is set under this transform, then it is reparented to this
		// transform's parent. Unity keeps the world position, so it stays in place but is no
		// longer a child here.
		blinkTakeOffLight.transform.parent = parentBlink.parent;
		
	}
	
	/// <summary>
	/// Mirror of makeBlinkTakeoffLight for the near end: the strip runs toward negative z from
	/// -2*step, and the single light again lands one step past the last strip light.
	/// </summary>
	void makeBlinkLight()
	{
		float dist = distanceLeftRight/5;
		Vector3 position = new Vector3(0, posY, -dist*2);
		Vector3 scale = new Vector3(6, 2, 1);

		for(int i = 0; i < blinkLightQtde; i++)
		{
			GameObject lightIns = (GameObject) Instantiate(lightBlink, Vector3.zero, transform.rotation);
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			
			listBlinkLight[i] = lightIns;
			position.z -= dist;
		}
		
		blinkLight = (GameObject) Instantiate(lightBlink, Vector3.zero, transform.rotation);
		blinkLight.isStatic = false;
		Transform parentBlink = transform;
		blinkLight.transform.parent = parentBlink;
		blinkLight.layer = parentBlink.gameObject.layer;
		blinkLight.transform.localPosition = position;
		blinkLight.transform.localScale = new Vector3(6, 6, 1);
		blinkLight.transform.parent = parentBlink.parent;
		
	}
	
	
	/// <summary>
	/// Builds the same bars as makeLandingLights, shifted to the far end: z is measured from the
	/// last left edge light and offsets go further out in positive z. All 46 go into
	/// listTakeoffLights in order.
	/// </summary>
	void makeTakeoffLights()
	{
		int qtde = qtdeGreenLights;
		// Spacing for the side bars: distanceFromCenter 20 and 20 lights give (40/20)*2 = 4.
		float dist = ((distanceFromCenter * 2)/qtde)*2;
		int qtdeBuilt = 0;
		GameObject lastLeftLight = listLeft[maxLightsLeftRight-1];
		Vector3 position = new Vector3(-dist*(qtde/2)+(dist/2), posY, lastLeftLight.transform.localPosition.z);
		Vector3 scale = new Vector3(minScale, minScale, 1);

		for(int i = 0; i < qtde; i++)
		{
			
			// x is recomputed each pass, so the starting value and the += at the bottom are
			// overwritten. Left half: -24, -28 … -60; right half: 24, 28 … 60.
			if(i < qtde/2)
			{
				position = new Vector3(-distanceFromCenter-(dist*i)-dist, posY, lastLeftLight.transform.localPosition.z);
			}
			else
			{
				position = new Vector3(distanceFromCenter + (dist*(i-(qtde/2))) + dist, posY, lastLeftLight.transform.localPosition.z);
			}
			
			GameObject lightIns = null;
			// Placeholder GameObjects fill the skipped slots, so every array index still holds a
			// transform that the rescale loops can move. At quality 1 every second slot is real,
			// at quality 2 every third.
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if(quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			
			lightIns.isStatic = false;
			
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			listTakeoffLights[i] = lightIns;
			position.x += dist;
			qtdeBuilt++;
		}
		// Six center lights split three and three. With distanceFromCenter 20 the step is 3.33 and
		// x runs -10.83, -7.5, -4.17, then 4.17, 7.5, 10.83.
		int littleQtde = 6;
		dist = (distanceFromCenter/littleQtde);
		position = new Vector3(-dist*(littleQtde/2)-(dist/4), posY, lastLeftLight.transform.localPosition.z + distanceCenter*0.75f);

		for(int i = (qtde); i < qtde+littleQtde; i++)
		{
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			
			lightIns.isStatic = false;
			
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			listTakeoffLights[i] = lightIns;

			// After the third light an extra 1.5 steps is added, leaving a symmetric gap around x
			// = 0.
			if(i-qtde == (littleQtde/2 - 1))
			{
				position.x += dist + (dist/2);
			}
			position.x += dist;
			
			
			
			qtdeBuilt++;
		}
		
		// A ten-light row further out: step 20*1.5/10 = 3, x from -15.75 to -3.75, a gap, then
		// 3.75 to 15.75.
		int qtdeHalf = qtdeGreenLights / 2;
		dist = distanceFromCenter*1.5f/qtdeHalf;
		position = new Vector3(-dist*(qtdeHalf/2)-(dist/4), posY, lastLeftLight.transform.localPosition.z + distanceCenter*1.25f);

		for(int i = qtde+littleQtde; i < qtde+littleQtde+qtdeHalf; i++)
		{
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			listTakeoffLights[i] = lightIns;

			if(i-qtde-littleQtde == (qtdeHalf/2 - 1))
			{
				position.x += dist + (dist/2);
			}
			position.x += dist;
			
			
			
			qtdeBuilt++;
		}
		
		// Five red pairs continue the edge lines at x = ±distanceFromCenter, 3, 6 … 15 units past
		// the last edge light when distanceLeftRight is 15.
		int qtdeTakeoff = 5;
		position = new Vector3(0, posY, lastLeftLight.transform.localPosition.z);
		dist = distanceLeftRight/5;
		int dst = 1;
		
		for(int i = 0; i < qtdeTakeoff; i++)
		{
			position.z = lastLeftLight.transform.localPosition.z + (dst*dist);
			dst++;
			
			Vector3 leftPosition = new Vector3(-distanceFromCenter, position.y, position.z);
			Vector3 rightPosition = new Vector3((distanceFromCenter), position.y, position.z);
			
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation);
				lightIns.name = "left " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty left " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty left " + i);
			
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = leftPosition;
			lightIns.transform.localScale = scale;
			// qtdeBuilt is 36 here after the three bars, so the pairs take slots 36 to 45.
			listTakeoffLights[qtdeBuilt] = lightIns;
			qtdeBuilt++;
			
			GameObject secondLightIns = null;
			if(quality == 0)
			{
				secondLightIns = (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation);
				secondLightIns.name = "right " + i;
			}
			else if (quality == 1)
				secondLightIns = (i%2 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty right " + i);	
			else
				secondLightIns = (i%3 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty right " + i);
			
			secondLightIns.isStatic = false;
			secondLightIns.transform.parent = parent;
			secondLightIns.layer = parent.gameObject.layer;
			secondLightIns.transform.localPosition = rightPosition;
			secondLightIns.transform.localScale = scale;
			listTakeoffLights[qtdeBuilt] = secondLightIns;
			qtdeBuilt++;
		}
		
	}
	
	/// <summary>
	/// Builds the near-end bars at z = 0 and toward negative z: 20 side lights, the 6-light and
	/// 10-light center rows at -0.75 and -1.25 times distanceCenter, then 5 red edge pairs. That
	/// fills listLandingLights slots 0 to 45.
	/// </summary>
	void makeLandingLights()
	{
		int qtde = qtdeGreenLights;
		float dist = ((distanceFromCenter * 2)/qtde)*2;
		int qtdeBuilt = 0;
		Vector3 position = new Vector3(-dist*(qtde/2)+(dist/2), posY, 0);
		Vector3 scale = new Vector3(minScale, minScale, 1);

		for(int i = 0; i < qtde; i++)
		{
			
			if(i < qtde/2)
			{
				position = new Vector3(-distanceFromCenter-(dist*i)-dist, posY, 0);
			}
			else
			{
				position = new Vector3(distanceFromCenter + (dist*(i-(qtde/2))) + dist, posY, 0);
			}
			
			
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if(quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(lightGreen, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale =  scale;
			listLandingLights[i] = lightIns;
			position.x += dist;
			qtdeBuilt++;
		}
		
		
		int littleQtde = 6;
		dist = (distanceFromCenter/littleQtde);
		position = new Vector3(-dist*(littleQtde/2)-(dist/4), posY, -distanceCenter*0.75f);

		for(int i = (qtde); i < qtde+littleQtde; i++)
		{
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			
			lightIns.isStatic = false;
			
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale =  scale;
			listLandingLights[i] = lightIns;
			if(i-qtde == (littleQtde/2 - 1))
			{
				position.x += dist + (dist/2);
			}
			position.x += dist;
			
			qtdeBuilt++;
		}
		
		int qtdeHalf = qtdeGreenLights / 2;
		dist = distanceFromCenter*1.5f/qtdeHalf;
		position = new Vector3(-dist*(qtdeHalf/2)-(dist/4), posY, -distanceCenter*1.25f);

		for(int i = qtde+littleQtde; i < qtde+littleQtde+qtdeHalf; i++)
		{
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				lightIns.name = "landing " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty landing " + i); 
		
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = position;
			lightIns.transform.localScale = scale;
			listLandingLights[i] = lightIns;
			if(i-qtde-littleQtde == (qtdeHalf/2 - 1))
			{
				position.x += dist + (dist/2);
			}
			position.x += dist;
			
			
			
			qtdeBuilt++;
		}
		
		int qtdeTakeoff = 5;
		position = new Vector3(0, posY, 0);
		dist = distanceLeftRight/5;
		int dst = 1;
		
		for(int i = 0; i < qtdeTakeoff; i++)
		{
			// The red pairs step backward from the first edge light: -3, -6 … -15 with
			// distanceLeftRight 15.
			position.z = -dst*dist;
			dst++;
			
			Vector3 leftPosition = new Vector3(-distanceFromCenter, position.y, position.z);
			Vector3 rightPosition = new Vector3((distanceFromCenter), position.y, position.z);
			
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation);
				lightIns.name = "Left " + i;
			}
			else if (quality == 1)
				lightIns = (i%2 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty Left " + i);
			else
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty Left " + i);

			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = leftPosition;
			lightIns.transform.localScale = scale;
			listLandingLights[qtdeBuilt] = lightIns;
			qtdeBuilt++;
			
			GameObject secondLightIns = null;
			if(quality == 0)
			{
				secondLightIns = (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation);
				secondLightIns.name = "right " + i;
			}
			else if (quality == 1)
				secondLightIns = (i%2 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty right " + i);
			else
				secondLightIns = (i%3 == 0) ? (GameObject) Instantiate(lightRed, Vector3.zero, transform.rotation) : new GameObject("Empty right " + i);
			
			secondLightIns.isStatic = false;
			secondLightIns.transform.parent = parent;
			secondLightIns.layer = parent.gameObject.layer;
			secondLightIns.transform.localPosition = rightPosition;
			secondLightIns.transform.localScale = scale;
			listLandingLights[qtdeBuilt] = secondLightIns;
			qtdeBuilt++;
		}
		
	}
	
	/// <summary>
	/// Builds the edge rows and the center row. It runs before the other builders because they read
	/// listLeft's last entry.
	/// </summary>
	void makeLights () {
		
		// The counts are clamped to the 100-slot arrays; the clamped values are written back to
		// the public fields.
		maxLightsLeftRight = maxLightsLeftRight > 100 ? 100 : maxLightsLeftRight;
		maxLightsCenter = maxLightsCenter > 100 ? 100 : maxLightsCenter;
		
		Vector3 position = Vector3.zero;
		Vector3 scale = new Vector3(minScale, minScale, 1);

		position.y = posY;
		
		for(int i = 0; i < maxLightsLeftRight; i++)
		{
			// Edge lights are spaced distanceLeftRight apart from z = 0. The defaults of 100
			// lights every 15 end at z = 1485, which is the lastZ the far-end builders use.
			position.z = i*distanceLeftRight;
			
			Vector3 leftPosition = new Vector3(-distanceFromCenter, position.y, position.z);
			Vector3 rightPosition = new Vector3((distanceFromCenter), position.y, position.z);
			
			GameObject lightIns = null;
			if(quality == 0)
			{
				lightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				lightIns.name = "Left " + i;
			}
			else if (quality == 1)
				lightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Left " + i);
			else
				lightIns = (i%6 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Left " + i);
			
			lightIns.isStatic = false;
			Transform parent = transform;
			lightIns.transform.parent = parent;
			lightIns.layer = parent.gameObject.layer;
			lightIns.transform.localPosition = leftPosition;
			lightIns.transform.localScale = scale;
			listLeft[i] = lightIns;
			
			GameObject secondLightIns = null;
			if(quality == 0)
			{
				secondLightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				secondLightIns.name = "Right " + i;
			}
			else if (quality == 1)
				secondLightIns = (i%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Right " + i);
			else
				secondLightIns = (i%6 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Right " + i);
			
			secondLightIns.isStatic = false;
			secondLightIns.transform.parent = parent;
			secondLightIns.layer = parent.gameObject.layer;
			secondLightIns.transform.localPosition = rightPosition;
			secondLightIns.transform.localScale = scale;
			listRight[i] = secondLightIns;
		}
		
		position = Vector3.zero;
		position.y = posY;
		// Center lights are half the edge size and skip the first and last index: with 100 they
		// use j = 1 to 98, at z = 20 to 1960.
		scale /= 2;
		for(int j = 1; j < maxLightsCenter-1; j++)
		{
			position.z = j*distanceCenter;
			
			GameObject thirdLightIns = null;
			if(quality == 0)
			{
				thirdLightIns = (GameObject) Instantiate(light, Vector3.zero, transform.rotation);
				thirdLightIns.name = "Center " + j;
			}
			else if (quality == 1)
				thirdLightIns = (j%3 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Center " + j);
			else
				thirdLightIns = (j%6 == 0) ? (GameObject) Instantiate(light, Vector3.zero, transform.rotation) : new GameObject("Empty Center " + j);
					
			thirdLightIns.isStatic = false;
			Transform parent = transform;
			thirdLightIns.transform.parent = parent;
			thirdLightIns.layer = parent.gameObject.layer;
			thirdLightIns.transform.localPosition = position;
			thirdLightIns.transform.localScale = scale;
			listCenter[j] = thirdLightIns;
		}
	}
	
	/// <summary>
	/// Removes everything the builders made, and any CombineChildren, and nulls each slot so the
	/// next build starts from empty arrays. DestroyImmediate is used because this also runs in the
	/// editor, where deferred Destroy is not allowed.
	/// </summary>
	void destroyAllData()
	{
		CombineChildren combine = gameObject.GetComponent<CombineChildren>();
		if(combine != null) DestroyImmediate(gameObject.GetComponent<CombineChildren>());
		
		DestroyImmediate(blinkLight);
		DestroyImmediate(blinkTakeOffLight);

		// listLeft, listRight and listCenter all hold 100 slots, so a single loop covers all
		// three.
		for(int i = 0; i < listLeft.Length; i++)
		{
			if(listLeft[i] != null)
			{
				DestroyImmediate(listLeft[i]);
				listLeft[i] = null;
			}
			
			if(listRight[i] != null)
			{
				DestroyImmediate(listRight[i]);
				listRight[i] = null;
			}
			
			if(listCenter[i] != null)
			{
				DestroyImmediate(listCenter[i]);
				listCenter[i] = null;
			}
		}
		
		for(int i = 0; i < listLandingLights.Length; i++)
		{
			if(listLandingLights[i] != null)
			{
				DestroyImmediate(listLandingLights[i]);
				listLandingLights[i] = null;
			}
		}
		
		for(int i = 0; i < listTakeoffLights.Length; i++)
		{
			if(listTakeoffLights[i] != null)
			{
				DestroyImmediate(listTakeoffLights[i]);
				listTakeoffLights[i] = null;
			}
		}
		
		for(int i = 0; i < listBlinkLight.Length; i++)
		{
			if(listBlinkLight[i] != null)
			{
				DestroyImmediate(listBlinkLight[i]);
				listBlinkLight[i] = null;
			}
		}
		
		for(int i = 0; i < listBlinkTakeoffLight.Length; i++)
		{
			if(listBlinkTakeoffLight[i] != null)
			{
				DestroyImmediate(listBlinkTakeoffLight[i]);
				listBlinkTakeoffLight[i] = null;
			}
		}
	}
}
