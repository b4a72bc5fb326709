/*
 * Declares what each swing widget must do: show or hide, react to a stage, and run an AI swing.
 */
using UnityEngine;

public abstract class SwingManager : MonoBehaviour {

	public abstract void Enable(bool bEnabled);
	
	public abstract void UseWidget(SwingObjectsManager.Stage eStage);
	
	public abstract void AISwing();
	
}
