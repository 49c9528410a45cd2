/*
 * Snaps this object onto the target every late frame. tremeTela starts a timed shake that adds
 * random X and Z jitter up to ft until the duration passes.
 */
using System;
using UnityEngine;

[Serializable]
public class SetTargetPos : MonoBehaviour
{
	public Transform targetTrans;
	public float speedTrack;
	public float ft;
	public bool tremer;
	private float timerTreme;
	private float durationTreme;

	public void LateUpdate ()
	{
	
		if (!tremer)
			transform.position = targetTrans.position;
		else {
			timerTreme += Time.deltaTime;
			transform.position = targetTrans.position + new Vector3 (UnityEngine.Random.Range (-ft, ft), 0, UnityEngine.Random.Range (-ft, ft));
			// The shake flag clears on the first frame the accumulated timer exceeds the duration.
			if (timerTreme > durationTreme)
				tremer = false;
		}
	}

	public void tremeTela (float dTreme, float forcaTreme)
	{
		tremer = true;
		durationTreme = dTreme;
		timerTreme = 0;
		ft = forcaTreme;
	}

}
