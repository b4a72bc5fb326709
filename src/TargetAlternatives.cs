/*
 * Hands out target points in rotation, from Targets first and then AltTargets, and wraps to the
 * start once both are used up.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetAlternatives 
{	
	public int iCurrent = 0;
	public List<TargetAlternative> Targets = new List<TargetAlternative>();
	public List<TargetAlternative> AltTargets = new List<TargetAlternative>();
	
	public Vector3 GetNextTarget()
	{
		Vector3 loc = new Vector3();
		
		if(Targets.Count > iCurrent)
		{			
			loc = Targets[iCurrent].Target;
		}
		else if(AltTargets.Count > iCurrent-Targets.Count)
		{
			loc =  AltTargets[iCurrent-Targets.Count].Target;
		}
		else
		{
			// go around again
			iCurrent = 0;
			
			// check that there are alternatives
			if(Targets.Count > 0)
			{
				loc =  Targets[0].Target;
			}
			else if(AltTargets.Count > 0)
			{
				loc =  AltTargets[0].Target;
			}			
		}
		// With two Targets and one AltTarget, calls return T0, T1, A0, and then T0 again, leaving
		// iCurrent at 1; when both lists are empty the result is a zero vector.
		iCurrent++;
		
		return loc;
	}
}
