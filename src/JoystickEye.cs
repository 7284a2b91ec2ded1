/*
 * Publishes the stick's normalized position into the static eyePosition only while exactly one
 * touch hits a controller, starting from the third consecutive fixed step.
 */
using UnityEngine;

	public class JoystickEye : JoystickController
	{
		public static Vector3 eyePosition;

		private int ctd = 0;


		void startEye ()
		{
			JoystickController.hitCount = 0;
		}


		new void FixedUpdate ()
		{
			// hitCount is static and shared by every controller, so a second hit on any controller
			// locks this stick.
			if (hitCount == 1) {
				ctd++;
				if (ctd > 2) {
					this.enableJoypadMove = true;
					eyePosition = this.getInputTouchNormalized ();
				}
			} else {
				ctd = 0;
				this.enableJoypadMove = false;
			}
		}

		public override void init ()
		{
			Invoke ("startEye", .5f);
		}

		//Botões do super
		public override void clicked ()
		{
		}
	}
