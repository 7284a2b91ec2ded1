using UnityEngine;

	//Classe que identifica o toque na tela e envia parao joystick tratar. Cada controle tem a sua instância
	public class JoystickTouchController : MonoBehaviour
	{
		public Camera activeCamera;
		Vector3 lastMousePosition = Vector3.zero;
		public JoystickController joystickController;
		bool isMouseDown = false;
		Transform activeTransform;

		void Start ()
		{
		}

		void Update ()
		{
			checkScreenTouch ();
		}


		/// <summary>
		/// Each control has its own instance and receives every touch; the control filters them by
		/// area and touch id.
		/// </summary>
		void checkScreenTouch ()
		{	
			//Verifica se o devide support multitouch
			if (Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.WP8Player ||
				Application.platform == RuntimePlatform.BB10Player) {
				
				//Toque na tela de dispositivos que suportam multi touch
				bool smt = true;
				// smt stays true only when there are no touches this frame.
				foreach (Touch toque in Input.touches) {
					smt = false;
					// fingerId lets each control follow its own finger across frames.
					if (toque.phase == TouchPhase.Began) {//dica: toque.tapCount que diferencia o toque como 1 click ou double click
						joystickController.onStartTouch (toque.position, toque.fingerId);
					} else if (toque.phase == TouchPhase.Moved) {
						joystickController.onMoveTouch (toque.position, toque.fingerId);
					} else if (toque.phase == TouchPhase.Canceled || toque.phase == TouchPhase.Ended) {
						joystickController.onReleaseTouch (toque.position, toque.fingerId);
					} 
				}

				if (smt) {
					// Runs on every frame without touches, not only once after the last release.
					joystickController.fullRelease ();
				}
			} else {
				//Quando o dispositivo não suporta multi touch, trata o evento de click no pc, mouse
				if (Input.GetMouseButton (0)) {
					// The mouse always uses id 0.
					if (Input.GetMouseButtonDown (0)) {
						isMouseDown = true;
						//Uso o inicio do click
						joystickController.onStartTouch (Input.mousePosition, 0);
					} else if (isMouseDown) {
						// Moves are sent only when the pointer has actually changed position.
						if (lastMousePosition != Input.mousePosition) {
							lastMousePosition = Input.mousePosition;
							//Uso o toque de mover o click, manter clicado e arrastar bem explicado heim!
							joystickController.onMoveTouch (Input.mousePosition, 0);
						}
					}
				} else if (isMouseDown) {
					isMouseDown = false;
					//Quando solta o click, reliza os métodos de release
					joystickController.onReleaseTouch (Input.mousePosition, 0);
				}
			}
		}
	}
