/*
 * Base for test behaviours: it holds a status that Awake resets to NotStarted, logs loading and
 * unloading, and prefixes every message with the concrete class name.
 */
using UnityEngine;

// Base of the test scenes' scripts
public class Test : MonoBehaviour
{
	public enum TestStatus {NotStarted, Running, Ended}

	public TestStatus status = TestStatus.NotStarted;

	protected virtual void Awake()
	{
		status = TestStatus.NotStarted;
		Log("Loaded", LogType.Log);
	}

	protected virtual void OnDestroy()
	{
		Log("Unloaded, status " + status, LogType.Log);
	}

	protected void Log(string message, LogType type)
	{
		string sMessage = GetType().Name + ": " + message;
		if (type == LogType.Warning)
		{
			Debug.LogWarning(sMessage);
		}
		else if (type == LogType.Log)
		{
			Debug.Log(sMessage);
		}
		else
		{
			// Every log type other than Warning and Log, including Assert and Exception, is
			// written as an error.
			Debug.LogError(sMessage);
		}
	}
}
