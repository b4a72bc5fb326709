/*
 * A meter that sweeps 0 to 1 and back at fSpeed phase units per second, restarting at 0 when
 * enabled.
 */
using UnityEngine;

public class FloatBar : MonoBehaviour
{
	public float fSpeed = 1f;

	// 0..2: rising on 0..1, falling on 1..2
	float fPhase;

	public float MeterPosition
	{
		get { return fPhase <= 1f ? fPhase : 2f - fPhase; }
	}

	void OnEnable()
	{
		fPhase = 0f;
	}

	void Update()
	{
		// The phase wraps at 2; for example, 1.9 + 0.2 gives 0.1.
		fPhase = (fPhase + fSpeed * Time.deltaTime) % 2f;
	}
}
