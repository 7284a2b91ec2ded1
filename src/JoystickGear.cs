using System;
using UnityEngine;

	//Controle que deve ser utilizado para controlar o trem de pouso, faz a animação do movimento e muda o indicativo de trem recolhido ou não.
	public class JoystickGear : JoystickController
	{
		private bool subirJoypad = false;
		private bool movendoJoypad = false;

		private Aircraft aircraft;

		//Seta a posição inicial do joystick de acordo com o gear.
		void Start ()
		{
			// Dragging is off, so the lever moves only through clicked, from the button or the g
			// key.
			this.enableJoypadMove = false;
			// Gear down puts the lever at +max and gear up at -max.
			setPositionZeroAUm (GearControl.gearDown ? 1 : 0, 0);
		}

		//Método para subir o joystick pressionando a tecla g
		void Update ()
		{
			if (Input.GetKeyDown (("g"))) {
				clicked ();
			}

			//Verifica se o avião é o 172, que não tem o botão visivel na cabine, desativando interação.
			if (aircraft == null) {
				aircraft = UnityEngine.Object.FindObjectOfType (typeof(Aircraft)) as Aircraft;
				if (aircraft != null && aircraft.name.IndexOf ("172") >= 0) {
					// Deactivating this object also stops this Update, so the g key no longer
					// works.
					gameObject.SetActive (false);
				}
			}

		}

		//Quando o gear recebe o comando de subir o trem, o manche também deve subir
		public override  void clicked ()
		{
			// Clicks are ignored while the lever animates. moverLever clears the flag when the
			// tween ends.
			if (!movendoJoypad) {
				GearControl.changeState = true;
				subirJoypad = !GearControl.gearDown;
				movendoJoypad = true;
				// Targets the end opposite the current gear state, so gear down heads to -max.
				float x = (joypadMaxPositionX * 2 * (subirJoypad ? 1 : 0)) - joypadMaxPositionX;

				x = x * factorScaleByResolution;

				iTween.MoveTo (this.joypadDirectional.gameObject, iTween.Hash ("x", x, "time", Mathf.Abs (GearControl.animationTime), "easetype", iTween.EaseType.linear, "oncomplete", "moverLever", "oncompletetarget", gameObject, "islocal", true));
			}
		}

		//Ao final da animação, é liberado o joystick para uso normal
		void moverLever ()
		{
			movendoJoypad = false;
		}

		public override void init ()
		{
		}
	}
