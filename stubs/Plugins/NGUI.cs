// Replacement for NGUI (the menus' widget library): the widgets, listeners and tools the scripts call, written from their calls.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	// Whole pixels: the widget's scale and position are rounded.
	public void MakePixelPerfect()
	{
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), s.z);
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

// Raises onClick when NGUI's camera sends the OnClick message to its object.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

// The UI camera: hoveredObject is the widget under the pointer while the host clicks it; each frame it is
// set, the camera sends it the OnClick message.
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	void Update()
	{
		if (hoveredObject != null) hoveredObject.SendMessage("OnClick");
	}

	public static bool Raycast(Vector3 inPos, ref RaycastHit hit)
	{
		return hoveredObject != null;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	// Moves this object so that the child sits where this object's centre was.
	public void CenterOn(Transform target)
	{
		Vector3 offset = target.position - transform.position;
		transform.position = transform.position - offset;
	}
}
