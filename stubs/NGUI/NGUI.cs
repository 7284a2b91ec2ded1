// Stand-in for the NGUI widget kit: widgets that hold what the scripts set (label text, sprite
// name, slider value, panel alpha) and draw nothing, and the button message that forwards a tap
// (OnClick) to a method of a target object, as the scenes wire their buttons.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIButton : MonoBehaviour { }

public class UIGrid : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

/// <summary>A 0..1 slider; a change of value is told to the receiver (this object unless set) by name.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "onValueChange";
	[SerializeField] float sliderValue;

	public float value
	{
		get { return sliderValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == sliderValue) return;
			sliderValue = v;
			(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>On a tap, sends functionName to the target (this object unless set).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
