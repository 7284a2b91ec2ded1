using UnityEngine;

	public class JoystickThrottle : JoystickController
	{
		//Superficies de controle, utilizado para colocar o throttle nos engines e o trottled nos engine manager
		private Engine[] engines;
		private int CurrentCameraIndex = 0;

		private AircraftCamera[] AircraftCameras;

		//Guardo o valor máximo do throttle
		private float throttle;
		private float oldThrottle;
		private float sentThrottle;

		//Texturas de fundo de acordo com o avião
		public GUITexture areaOneEngine;
		public GUITexture areaTwoEngines;
		public GUITexture areaFourEngines;

		public GUITexture directionalOneEngine;
		public GUITexture directionalTwoEngines;
		public GUITexture directionalFourEngines;

		//Procura o avião a cada 0.05 se não encontrou ainda
		public override void init ()
		{
			// Polls every 0.05 s until an Aircraft exists.
			InvokeRepeating ("getPlane", .05f, .05f);
		}


		//Utilizado para descobrir as cameras e reposicionar as imagens de fundo
		void getPlane ()
		{
			Aircraft aircraft = FindObjectOfType<Aircraft> ();
			if (aircraft == null) {
				return;
			}

			//Quando acha o avião, cancela este método
			CancelInvoke ("getPlane");
			//Procura os engines para mudar os controles, só não achou..., pq vc vai voar em vácuo...
			Engine[] engines = aircraft.GetComponentsInChildren<Engine> ();

			//Esconde o throttle de todos os jeitos
			areaOneEngine.enabled = false;
			areaTwoEngines.enabled = false;
			areaFourEngines.enabled = false;

			directionalOneEngine.enabled = false;
			directionalTwoEngines.enabled = false;		
			directionalFourEngines.enabled = false;	

			joypadArea.enabled = false;
			joypadDirectional.enabled = false;

			//Dependendo do número de engines, revela a superfície de controle de throttle correta
			if (engines.Length == 1) {
				joypadArea = areaOneEngine;
				joypadDirectional = directionalOneEngine;
			} else if (engines.Length == 2) {
				joypadArea = areaTwoEngines;
				joypadDirectional = directionalTwoEngines;
			} else if (engines.Length == 4) {
				joypadArea = areaFourEngines;
				joypadDirectional = directionalFourEngines;
			} else if (engines.Length > 4) {
				joypadArea = areaFourEngines;
				joypadDirectional = directionalFourEngines;
			} else {
				joypadArea = areaOneEngine;
				joypadDirectional = directionalOneEngine;
			}

			//Revela o throttle
			joypadArea.enabled = true;
			joypadDirectional.enabled = true;

			// Resizes the newly chosen textures, which also scales the max positions a second
			// time.
			redimesionJoypad ();

			//Procura o AircraftCamera para dar switch entre as vistas do avião
			AircraftCameras = FindObjectsOfType (typeof(AircraftCamera)) as AircraftCamera[] ;

			//Move o throttle para a posição inicial 0,0
			setPositionZeroAUm (0, 0);
		}

		void Start ()
		{
		}

		void FixedUpdate ()
		{
			// Maps the stick from -1..1 to 0..1, so the centre gives 0.5.
			float y = (getInputTouchNormalized ().y + 1) / 2 ;
			
			// Digit keys are read only while the stick has not moved since the last step.
			if (y == oldThrottle) {
				//Verificando a variável do teclado y do widget
				for (int i = 0; i < 10; i++) {
					string key = "" + i;
					if (Input.GetKey (key)) {
						// Keys 1 to 9 give 0.1 to 0.9, and key 0 gives full throttle.
						throttle = (float)i / 10;
						if (i == 0) {
							throttle = 1f;
						}
						// The stick is moved to match, so the next step reads this value back
						// through the touch path.
						setPositionZeroAUm (0, throttle);	
					}
				}
			} else {
				//Verificando o tioque na tela
				throttle = y;
				oldThrottle = throttle;
			}

			//caso esteja preenchido, basta atualizar os valores do throttle
			if (engines != null) {
				// Sent only when it changes, as ThrottleController does, so a slider's value holds.
				if (throttle == sentThrottle)
					return;
				sentThrottle = throttle;
				foreach (Engine engine in engines) {
					// The throttle stays in 0..1 even though the setter accepts -1..1.
					engine.ThrottleController.SetManualInputMinusOneToOne (throttle);
				}
			} else {
				//pega as superfícies de controle, e seta o valor manual = input.teclado - direcionais(setinhas ou WASD) ou Joystick
				try {
					// Searches the whole scene, and again on the next step while none is found.
					engines = FindObjectsOfType (typeof(Engine)) as Engine[] ;
					foreach (Engine engine in engines) {
						engine.ThrottleController.SetInputSource (InputController.InputSource.Manual);
					}
					if (engines.Length == 0)
						engines = null;
				} catch {
				}
			}
		}
	
		//Botão de evento do throttle, muda a camera
		public override void clicked ()
		{
			int last = CurrentCameraIndex;
			CurrentCameraIndex++;
			// Wraps around to the first camera after the last one.
			if (CurrentCameraIndex >=AircraftCameras.Length) {
				CurrentCameraIndex = 0;
			}
			AircraftCameras [last].SetCameraActive (false);
			AircraftCameras [CurrentCameraIndex].SetCameraActive (true);
		}
	}
