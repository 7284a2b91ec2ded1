using System;
using System.Collections;
using UnityEngine;

	/// <summary>
	/// Base for each on-screen control. Subclasses supply init and clicked. Awake calls init before
	/// the touch component is added and before any resizing.
	/// </summary>
	public abstract class JoystickController : MonoBehaviour
	{
		//Game Objects do joystick
		public GUITexture joypadArea = null;
		public GUITexture joypadDirectional = null;
		public GUITexture joypadFireButton = null;
		//Vector3 onde guardo a pos inicial do touch no click
		private Vector2 startTouch = Vector2.zero;
		//Vector3 onde guardo a pos atual do mouse/touch
		private Vector3 inputTouch = Vector3.zero;
		//Vector3 que utilizo para verificar se teve movimento no touch/mouse
		private Vector2 lastMousePosition = Vector2.zero;
		//Máximo que o joystick movimenta
		public float joypadMaxPositionX = 0.06f;
		public float joypadMaxPositionY = 0.06f;
		//Fator de escala do tamanho da tela, verifica se o game está esticado, para ajustar os valores
		private float factorScale = 0f;
		//Utilizado para mover o joystick, quando é preciso bloquear o movimento, quando é desbloqueado, ele volta para o ponto 0,0
		[HideInInspector]
		public bool enableJoypadMove = true;
		//Área dos joystick, quando clicado dentro desta área, significa que vc clicou no joystick
		private Rect joypadActiveArea = new Rect ();
		//Ponto pivot dos joystick, onde vai ser o centro
		private Rect joypadDirectionalPivot = new Rect ();
		//Número de pontos colidindo no joystick, pode ser que seja útil em algum momento
		public static int hitCount = 0;
		//Id do toque na tela, utilizado para mover o joystick com o dedo, não interferindo em outros dedos do touch
		private int joypadTouchID = -2;
		/// <summary>
		/// Both idle ids are negative and differ from each other, so a released control never
		/// matches a finger id or the mouse id 0.
		/// </summary>
		private int fireButtonTouchID = -3;

		//Utilizado para retornar a posição ao 0,0 quando o controle deve ser soltado
		public bool onReleaseReturnPosition = true;

		//Tela base que usei para fazer o jogo envia essa configuração.
		private static float SCREEN_REFERENCE_WIDTH = 480f;
		private static float SCREEN_REFERENCE_HEIGHT = 320f;
		/// <summary>
		/// Aspect of the reference screen: 480 / 320 = 1.5.
		/// </summary>
		private static float SCREEN_REFERENCE = 1.5f;
		//Fator de escala do tamanha da tela, para redimensionar os controles.
		[HideInInspector]
		public float factorScaleByResolution = 0f;

		//Componente para fazer o toque na tela ser percebido pelos controles.
		[HideInInspector]
		public JoystickTouchController joystickTouchController;

		//Construtor do joystick, cria as áreas de toque/colisão para o joystick
		void Awake ()
		{ 
			// This runs before resizing, so init cannot rely on scaled insets or on factorScale.
			init ();

			this.joystickTouchController = gameObject.AddComponent (typeof(JoystickTouchController)) as JoystickTouchController;
			this.joystickTouchController.joystickController = this;

			// This must run before redimensionFireButton, which reads the factorScale set here.
			redimesionJoypad ();
			redimensionFireButton ();

			//#2.0.5 fade to transparency
			if (!fadeInActive) {
				fadeInActive = true;
				InvokeRepeating ("fadeInAll", .1f, .1f);
		
			}
		}

		/// <summary>
		/// Scales the current inset, so each call grows the button again. Position follows width
		/// and height separately, while size follows height only, so the button keeps its
		/// proportions.
		/// </summary>
		public void redimensionFireButton ()
		{
			float widthFactor = Screen.width / SCREEN_REFERENCE_WIDTH;
			float heightFactor = Screen.height / SCREEN_REFERENCE_HEIGHT;

			if (this.joypadFireButton != null) {
				this.joypadFireButton.pixelInset = new Rect (this.joypadFireButton.pixelInset.x * widthFactor, this.joypadFireButton.pixelInset.y * heightFactor, this.joypadFireButton.pixelInset.width * factorScale, this.joypadFireButton.pixelInset.height * factorScale);
			}
		}

		//Redimensiono os controles caso um dispositivo com outro tamanho de tela fique diferente do original
		public void redimesionJoypad ()
		{
			// Each call multiplies the current insets and the max positions again, so calling it
			// twice scales twice.
			float xRes = Screen.width;
			float yRes = Screen.height;
			float xDivy = xRes / yRes;

			//aumentando o ângulo de toque
			if (xDivy != SCREEN_REFERENCE) {
				joypadMaxPositionX = joypadMaxPositionX * 0.6f;
				joypadMaxPositionY = joypadMaxPositionY * 0.9f;
			}

			// For example, at 1920x1080 xDivy is 1.78, factorScaleByResolution is 1.19 and
			// factorScale is 1080 / 320 = 3.375.
			factorScaleByResolution = xDivy / SCREEN_REFERENCE;
			factorScale = Screen.height / SCREEN_REFERENCE_HEIGHT;

			float widthFactor = Screen.width / SCREEN_REFERENCE_WIDTH;
			float heightFactor = Screen.height / SCREEN_REFERENCE_HEIGHT;

			if (this.joypadArea != null) {
				this.joypadArea.pixelInset = new Rect (this.joypadArea.pixelInset.x * widthFactor, this.joypadArea.pixelInset.y * heightFactor, this.joypadArea.pixelInset.width * factorScale, this.joypadArea.pixelInset.height * factorScale);
				// joypadDirectional is assumed to be assigned whenever joypadArea is.
				this.joypadDirectional.pixelInset = new Rect (this.joypadDirectional.pixelInset.x * widthFactor, this.joypadDirectional.pixelInset.y * heightFactor, this.joypadDirectional.pixelInset.width * factorScale,   this.joypadDirectional.pixelInset.height * factorScale);
			}
		}


		void FixedUpdate ()
		{
		}


		//Método utilizado para recuperar as superfícies de controle LEFT_WING - RIGHT_WING - TAIL - UP_DOWN, entretanto acontece
		//que, eventualmente tem um avião com duas ailerons, os nomes das superfícies terão que mudar de acordo com cada avião, ficaria
		//interessante que o avião recuperasse as superfícies e eu pedisse no joystick as que ele querer mover, aí seria a forma genérica
		public ControlSurface[] getSurface (string tag)
		{
			// Gives an empty array when no object has the tag. Unity throws when the tag is not
			// defined, and the callers catch that.
			GameObject[] go = GameObject.FindGameObjectsWithTag (tag);

			ArrayList surfaces = new ArrayList ();
			foreach (GameObject temp in go) {
				ControlSurface c = (ControlSurface)temp.GetComponent (typeof(ControlSurface));
				if (c != null) {
					surfaces.Add (c);
				}
			}

			int i = 0;
			ControlSurface[] retorno = new ControlSurface[surfaces.Count];
			foreach (ControlSurface c in surfaces) {
				retorno [i++] = c;
			}
			return retorno;
		}

		//Método que é chamado pelo JoystickTouchController na hora que clica no joystick
		public void onStartTouch (Vector2 position, int touchID)
		{

			if (this.joypadArea != null) {
				if (this.joypadArea.pixelInset.Contains (position)) {
					joypadTouchID = touchID;
					// The count is static and shared by every control; onReleaseTouch sets it back
					// to 0.
					JoystickController.hitCount++;
					// A second start inside the area while one is held clears startTouch, and
					// moves are then ignored until the next start. A touch at exactly (0,0) counts
					// as no start.
					if (startTouch == Vector2.zero) {
						startTouch = position;
					} else {
						startTouch = Vector2.zero;
					}
				}
			}

			if (this.joypadFireButton != null) {
				if (this.joypadFireButton.pixelInset.Contains (position)) {
					fireButtonTouchID = touchID;
					JoystickController.hitCount++;
					this.clicked ();
				}
			}

			//#2.0.5 fade to transparency
			if (fadeoutActive) {
				fadeoutActive = false;
				CancelInvoke ("fadeOutAll");
			}
		
			if (!fadeInActive) {
				fadeInActive = true;
				InvokeRepeating ("fadeInAll", .1f, .1f);
		
			}
		}

		//Método que é chamado pelo JoystickTouchController quando move o controle
		public void onMoveTouch (Vector2 position, int touchID)
		{
			//Verifica se o controle deve estar ativo
			if (this.joypadArea == null || !this.enableJoypadMove) {
				return;
			}

			if (joypadTouchID == touchID) {
				// Unchanged positions are skipped.
				if (position != lastMousePosition) {
					if (startTouch != Vector2.zero) {
						lastMousePosition = position;

						float x1 = startTouch.x;
						float y1 = startTouch.y;
						float x2 = position.x;
						float y2 = position.y;

						// The axes are swapped here and swapped back below, so x ends as the
						// horizontal drag divided by 500 * factorScale. For example, 100 px right
						// at factorScale 1 gives 0.2 before the clamp.
						inputTouch = new Vector3 ((y2 - y1), (x1 - x2), 0);

						float x = (-inputTouch.y) / (500f * factorScale);
						float y = (inputTouch.x) / (500f * factorScale);

						this.joypadDirectional.transform.localPosition = new Vector3 (x, y, this.joypadDirectional.transform.localPosition.z);

						float posX = joypadMaxPositionX;
						float posXNegativo = -joypadMaxPositionX;
						float posY = joypadMaxPositionY;
						float posYNegativo = -joypadMaxPositionY;

						//Verifica se o toque ultrapassou a área máxima do controle.
						if (this.joypadDirectional.transform.localPosition.y < posYNegativo * factorScaleByResolution) {
							this.joypadDirectional.transform.localPosition = new Vector3 (this.joypadDirectional.transform.localPosition.x, posYNegativo * factorScaleByResolution, this.joypadDirectional.transform.localPosition.z);
						} else if (this.joypadDirectional.transform.localPosition.y > posY * factorScaleByResolution) {
							this.joypadDirectional.transform.localPosition = new Vector3 (this.joypadDirectional.transform.localPosition.x, posY * factorScaleByResolution, this.joypadDirectional.transform.localPosition.z);
						}

						if (this.joypadDirectional.transform.localPosition.x < posXNegativo * factorScaleByResolution) {
							this.joypadDirectional.transform.localPosition = new Vector3 (posXNegativo * factorScaleByResolution, this.joypadDirectional.transform.localPosition.y, this.joypadDirectional.transform.localPosition.z);
						} else if (this.joypadDirectional.transform.localPosition.x > posX * factorScaleByResolution) {
							this.joypadDirectional.transform.localPosition = new Vector3 (posX * factorScaleByResolution, this.joypadDirectional.transform.localPosition.y, this.joypadDirectional.transform.localPosition.z);
						}
					}
				}
			}
		}

		//Getter para o input
		public Vector3 getInputTouchNormalized ()
		{
			//Retorno a posição escaladas entre -100 e 100 para que o valor retorne de 100% a 100% da superfície
			float x = joypadMaxPositionX * factorScaleByResolution * 100;
			// The two factors of 100 cancel. A position of 0.03 with a bound of 0.06 yields 0.5,
			// and a stick on the bound yields 1 or -1.
			float y = joypadMaxPositionY * factorScaleByResolution * 100;
			return new Vector3 (this.joypadDirectional.transform.position.x * 100 / x, this.joypadDirectional.transform.position.y * 100 / y, this.joypadDirectional.transform.position.z * 100 / x);
		}

		//Método que é chamado pelo JoystickTouchController quando solta o mouse/touch
		public void onReleaseTouch (Vector2 position, int touchID)
		{
			if (this.joypadArea != null) {
				if (joypadTouchID == touchID) {
					joypadTouchID = -2;
					startTouch = Vector2.zero;
					inputTouch = Vector3.zero;
					lastMousePosition = Vector2.zero;
					//Caso esteja marcado true, ele volta pro centro, ex manche, stick é false, ex throttle ou flap
					if (this.onReleaseReturnPosition) {
						// The stick returns to the centre in 0.05 s. Controls with
						// onReleaseReturnPosition false keep their last position.
						iTween.MoveTo (this.joypadDirectional.transform.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.05f, "islocal", true));
					}
				}
			}

			if (fireButtonTouchID == touchID) {
				fireButtonTouchID = -3;
			}

			// Any release by any finger zeroes the shared count.
			JoystickController.hitCount = 0;

			//#2.0.5 fade to transparency
			if (!fadeoutActive) {
				fadeoutActive = true;
				// Starts after 1 s. At 0.05 per 0.1 s tick, alpha goes from 1 to 0 in about 2 s.
				InvokeRepeating ("fadeOutAll", 1, .1f);
			}
		}

		//Utilizado para colocar os controles na posição inicial ou trocar o controle de local, throttle-flap
		public void setPositionZeroAUm (float xPercent, float yPercent)
		{
			// Maps 0..1 to -max..+max and then applies the resolution factor, so 0.5 gives the
			// centre.
			float x = (joypadMaxPositionX * 2 * xPercent) - joypadMaxPositionX;
			float y = (joypadMaxPositionY * 2 * yPercent) - joypadMaxPositionY;
			this.joypadDirectional.transform.localPosition = new Vector3 (x * factorScaleByResolution, y * factorScaleByResolution, this.joypadDirectional.transform.localPosition.z);
		}

		//Quando solta, reseta todos os pontos de toque dos controles
		public void fullRelease ()
		{
			// Unlike onReleaseTouch, this does not reset hitCount or start a fade.
			joypadTouchID = -2;
			fireButtonTouchID = -3;
			startTouch = Vector2.zero;
			inputTouch = Vector3.zero;
			lastMousePosition = Vector2.zero;
			if (this.onReleaseReturnPosition) {
				iTween.MoveTo (this.joypadDirectional.transform.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.05f, "islocal", true));
			}
		}

		//#2.0.5 fade to transparency
		private float alfa = 1f;
		private float maxAlfa = 1f;
		public UIPanel panelNGui;

		/// <summary>
		/// These flags keep InvokeRepeating from being scheduled twice for the same fade.
		/// </summary>
		private bool fadeoutActive = false;
		private bool fadeInActive = false;

		private void fadeOutAll ()
		{
			float step = .05f;

			// The last step clamps alpha to 0 and stops repeating.
			if (alfa - step >= 0f) {
				alfa -= step;

			} else {

				alfa = 0f;
				fadeoutActive = false;
				CancelInvoke ("fadeOutAll");

			}

			if (panelNGui != null) {
				panelNGui.alpha = alfa;
			}

			fadeTexture (joypadArea);
			fadeTexture (joypadDirectional);
			fadeTexture (joypadFireButton);

		}

		private void fadeInAll ()
		{
			// At 0.2 per 0.1 s tick, going from 0 to full takes about 0.5 s.
			float step = 0.2f;

			if (alfa + step < maxAlfa) {
				alfa += step;

			} else {

				alfa = maxAlfa;
				fadeInActive = false;
				CancelInvoke ("fadeInAll");

			}

			if (panelNGui != null) {
				panelNGui.alpha = alfa;
			}

			fadeTexture (joypadArea);
			fadeTexture (joypadDirectional);
			fadeTexture (joypadFireButton);
		}

		private void fadeTexture (GUITexture texture)
		{
			// Null textures are skipped, so controls without a fire button still fade.
			if (texture != null) {
				Color pColor = texture.color;
				pColor.a = alfa;
				texture.color = pColor;
			}
		}

		//Método que cada tipo de controle implementa para realizar o movimento das superfícies a partir do joystick
		public abstract void init ();

		//Método para botão, quando o controle tem um
		public abstract void clicked ();
	}
