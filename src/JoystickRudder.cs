using System;
using UnityEngine;

	//Controle que aumenta o tamanho da tela, para o rudder de pedal usado em simuladores profissionais, mais útil que um botão de cima pra baixo
	public class JoystickRudder : JoystickController
	{
		//Superfícies de controle
		private ControlSurface[] rudder;
		private float manual;

		private Rect originalButtonSize;
		private Rect doubleButtonSize;
		private bool smallSize = true;

		public override void clicked ()
		{
			//Reposiciono a área de clique e o ícone para sobreporem o joystick como um botão
			smallSize = !smallSize;

			CameraSquareSize cameraSizer = UnityEngine.Object.FindObjectOfType<CameraSquareSize>();
			// The camera scale is 1 when small and 2 when large. Since orthographicSize is halved
			// and doubled in turn, two toggles return it to its starting size.
			cameraSizer.reScaleCamera(smallSize ? 1f : 2f);

			if(smallSize){
				this.joypadFireButton.pixelInset = originalButtonSize;
				//set camera size to 50%
				cameraSizer.camera.orthographicSize /= 2;
			}
			else{
				this.joypadFireButton.pixelInset = doubleButtonSize;
				//set camera size to 100%
				cameraSizer.camera.orthographicSize *= 2;
			}

		}

		public override void init ()
		{
		}

		void Start ()
		{
			//posiciono o botão no lugar dele - joypadFireButton
			originalButtonSize = this.joypadFireButton.pixelInset;
			float newSizeWidth = originalButtonSize.width * 2;
			float newSizeHeight = originalButtonSize.height * 2;
			// The doubled rect is centred on the original's lower-left corner. For example, (100,
			// 50, 40, 40) becomes (60, 10, 80, 80).
			doubleButtonSize = new Rect (originalButtonSize.x - newSizeWidth/2, originalButtonSize.y - newSizeHeight/2, newSizeWidth, newSizeHeight);
		}
	}
