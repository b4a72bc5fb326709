using UnityEngine;

// Base of the behaviours that move the camera
public class CameraController : MonoBehaviour
{
	protected virtual void OnEnable()
	{
		Debug.Log(GetType().Name + " takes the camera (" + name + ")");
	}

	public virtual void OnDisable()
	{
		Debug.Log(GetType().Name + " leaves the camera (" + name + ")");
	}
}
