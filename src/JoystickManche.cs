using UnityEngine;

	public class JoystickManche : JoystickController
	{
		private ControlSurface[] leftWing;
		private ControlSurface[] rightWing;
		private ControlSurface[] tail;

		private float manualX;
		private float manualY;
		public UILabel debugguer;

		private Aircraft aircraft;
		private AircraftInfo info;

		//Valor max do movimento das superfícies, pode ser usado pra limitar bonito, parceiro!
		private float max = 1;

		//Multiplicador de velocidade tirado do AircraftPilot.cs
		private float planeMultiX = 1;
		private float planeMultiY = 1;

		//Se o iphone, pega o acelerometro e controla o avião pelo giro do dispositivo
		public static bool usingAccelerometer = true;

		new void FixedUpdate ()
		{
			// The first step only looks up the aircraft, and output starts on the following step.
			if (aircraft == null) {
				aircraft = FindObjectOfType (typeof(Aircraft)) as Aircraft;
				if (aircraft != null) {
					info = aircraft.GetComponent<AircraftInfo> ();
				}
				return;
			}

			if (Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.WP8Player ||
				Application.platform == RuntimePlatform.BB10Player) {
			
				if (usingAccelerometer) {
					controllerAccelerometer ();
				} else {
					controllerManche ();
				}
			} else {
			
				//Controla o avião com setas, dispositivos android e pc
				controllerSetas ();
				// Keys take priority; the touch stick is read only when both axes are zero.
				if (manualX == 0 && manualY == 0) {
					controllerManche ();
				}
			}

			manualX = manualX * info.joystickXMultiplicador;
			manualY = manualY * info.joystickYMultiplicador;

			// The value is clamped to ±max after the per-aircraft multiplier. For example, 0.8 ×
			// 1.5 = 1.2 becomes 1.
			manualX = manualX > max ? max : (manualX) < -max ? -max : manualX;
			manualY = manualY > max ? max : (manualY) < -max ? -max : manualY;

			//Coloquei aqui um debugger simples
			if (debugguer)
				debugguer.text = " y: " + (int)(Input.acceleration.y * 100) + " acc: " + (int)(manualY * 100);

			if (leftWing != null) {
				foreach (ControlSurface cs in leftWing) {
					cs.Controller.SetManualInputMinusOneToOne (manualX);
				}
			} else {
				// The first lookup switches the surfaces to manual input, and values are applied
				// from the next step. An empty result is non-null, so it is not retried. An
				// exception leaves the field null, so the lookup retries next step.
				try {
					//Pega as superfícies do avião que identificar por LEF_WING que são as asas da esquerda
					leftWing = this.getSurface ("LEFT_WING");
					foreach (ControlSurface cs in leftWing) {
						cs.Controller.SetInputSource (InputController.InputSource.Manual);
					}
				} catch {
				}
			}
	
			if (rightWing != null) {
				foreach (ControlSurface cs in rightWing) {
					cs.Controller.SetManualInputMinusOneToOne (manualX);
				}
			} else {
				try {
					//Pega as superfícies do avião que identificar por RIGHT_WING que são as asas da direita
					rightWing = this.getSurface ("RIGHT_WING");
					foreach (ControlSurface cs in rightWing) {
						cs.Controller.SetInputSource (InputController.InputSource.Manual);
					}
				} catch {
				}
			}

			if (tail != null) {
				foreach (ControlSurface cs in tail) {
					cs.Controller.SetManualInputMinusOneToOne (manualY);
				}
			} else {
				try {
					//Pega as superfícies do avião que identificar por TAIL que são as da cauda
					tail = this.getSurface ("TAIL");
					foreach (ControlSurface cs in tail) {
						cs.Controller.SetInputSource (InputController.InputSource.Manual);
					}
				} catch {
				}
			}
		}


		//Controle do avião baseado no acelerômetro, estilo racing games...
		void controllerAccelerometer ()
		{
			manualX = Input.acceleration.x;
			manualY = Input.acceleration.y - CalibrationManager.calibrationValue;
			// When z is positive, it is also subtracted from pitch.
			manualY = Input.acceleration.z > 0 ? manualY - Input.acceleration.z : manualY;
			float f = 1;
			manualX = manualX * f;
			manualY = manualY * f;
		}

		//Controle do avião baseado no mouse ou touch na tela
		void controllerManche ()
		{
			// The touch stick reaches only 60% of max.
			float c = max * 0.6f;
			manualX = getInputTouchNormalized ().x * c;
			manualY = getInputTouchNormalized ().y * c;
		}

		//Controle do avião a partir das teclas direcionais e wasd
		void controllerSetas ()
		{
			// Any call turns tilt off, and nothing here sets it back.
			usingAccelerometer = false;

			bool mover = false;

			manualX = Input.GetAxis ("Roll");
			manualY = Input.GetAxis ("Pitch");

			if (manualX != 0)
				mover = true;

			if (manualY != 0)
				mover = true;

			if (mover) {
				// Maps -1..1 to 0..1 so the on-screen stick follows the keys. For example, Roll 1
				// puts it at +max.
				float x = (manualX + 1) / 2;
				float y = (manualY + 1) / 2;
				setPositionZeroAUm (x, y);
			}
		}

		//Não implementado
		public override void clicked ()
		{
			
		}

		//Nada por enquanto
		public override void init ()
		{
		}
	}
