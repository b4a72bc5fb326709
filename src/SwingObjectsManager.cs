/*
 * Routes player input to the normal swing widget or the putter widget and tracks which stage of
 * the swing is active.
 */
using UnityEngine;

public class SwingObjectsManager : MonoBehaviour {

	public enum Stage {
		None = 0,
		Power,
		Accuracy
	}
	
	public SwingManager smSwingUI;
	public SwingManager smPutterUI;
	
	private Stage eCurrentStage;
	private SwingControlMain.SwingType eCurrentSwingType;
	
	public void EnableAll(bool bEnabled) {
		smSwingUI.Enable(bEnabled);
		smPutterUI.Enable(bEnabled);
	}
	
	public void EnablePutter(bool bEnabled) {
		smPutterUI.Enable(bEnabled);
	}
	
	public void EnableSwing(bool bEnabled) {
		smSwingUI.Enable(bEnabled);
	}
	
	/// <summary>
	/// Advances the stage cycle: a normal swing goes None, Power, Accuracy, None, while a putt goes
	/// None, Power, None.
	/// </summary>
	private void SetStage() {
		switch (eCurrentStage) {
		case Stage.Accuracy:
			eCurrentStage = Stage.None;
			break;
		case Stage.Power:
			if (eCurrentSwingType == SwingControlMain.SwingType.Normal)
				eCurrentStage = Stage.Accuracy;
			else
				eCurrentStage = Stage.None;
			break;
		case Stage.None:
			eCurrentStage = Stage.Power;
			break;
		}
	}
	
	public void InitialiseWidget(SwingControlMain.SwingType eType) {
		// Returns early while a swing is mid-stage, so switching widgets waits until the previous
		// swing is back at None.
		if (eCurrentStage != Stage.None)
			return;
		
		eCurrentStage = Stage.None;
		eCurrentSwingType = eType;
		
		switch (eType) {
		case SwingControlMain.SwingType.Normal:
			EnableAll(false);
			EnableSwing(true);
			break;
		case SwingControlMain.SwingType.Putting:
			EnableAll(false);
			EnablePutter(true);
			break;
		}
	}
	
	public void UseWidget(SwingControlMain.SwingType eType) {
		SwingManager smSelected = smSwingUI;
		switch (eType) {
			case SwingControlMain.SwingType.Normal:
				smSelected = smSwingUI;
				break;
			case SwingControlMain.SwingType.Putting:
				smSelected = smPutterUI;
				break;
		}
		
		// The stage advances before forwarding, so the first call after initialising passes Power
		// and the last passes None, which fires the shot.
		SetStage();
		smSelected.UseWidget(eCurrentStage);
	}
	
	public void TakeAISwing() {
		smSwingUI.AISwing();	
	}
	
	public void TakeAIPutt() {
		smPutterUI.AISwing();
	}
}
