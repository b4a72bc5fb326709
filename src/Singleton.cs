/*
 * Keeps one static instance per component type. Awake sets it, and a lookup made before Awake or
 * after destruction falls back to FindObjectOfType. OnDestroy clears it only if it still points at
 * this object, so destroying a second copy leaves the first in place.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		instance = this as T;
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
