/*
 * Smoothly follows a point ahead of the target along its forward axis, with the distance set by
 * the mouse wheel and the position clamped to a play area. It also fades a flash mesh's alpha:
 * stateFlash 2 fades to transparent, 1 fades to opaque black, and 0 is idle.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class camController : MonoBehaviour
{
	public Transform playerTrans;
	public Transform targetTrans;
	public int speedTrack = 2;
	public float maxDistToTarget = 10;
	public float speedWheel = 5;
	private Vector3 targetPos;
	private RaycastHit hit;

	private float stateFlash = 2;
	public Renderer flashMesh;

	public void LateUpdate ()
	{
		if (stateFlash == 1) {
			if (flashMesh.material.color.a < 1) {
				Color color = flashMesh.material.color;
				color.a += Time.deltaTime;
				flashMesh.material.color = color;
			} else {
				Color color = flashMesh.material.color;
				color.a = 1;
				flashMesh.material.color = color;
				stateFlash = 0;
			}
		} else if (stateFlash == 2) {
			if (flashMesh.material.color.a > 0) {
				Color color = flashMesh.material.color;
				color.a -= Time.deltaTime;
				flashMesh.material.color = color;
			} else {
				Color color = flashMesh.material.color;
				color.a = 0;
				flashMesh.material.color = color;
				stateFlash = 0;
			}
		}
		if (Input.GetAxis ("Mouse ScrollWheel") != 0)
			maxDistToTarget += (Input.GetAxis ("Mouse ScrollWheel") * speedWheel) * Time.deltaTime;
		// The wheel-driven offset always stays between 0 and 8 units.
		maxDistToTarget = Mathf.Clamp (maxDistToTarget, 0, 8);
		targetPos = targetTrans.position + targetTrans.TransformDirection (0, 0, maxDistToTarget);
		targetPos.x = Mathf.Clamp (targetPos.x, -20, 18);
		targetPos.z = Mathf.Clamp (targetPos.z, -39, -6);
		// Each frame closes speedTrack*deltaTime of the gap, e.g. 2*0.016 moves about 3% of the
		// way.
		transform.position = Vector3.Lerp (transform.position, targetPos, (speedTrack * Time.deltaTime));
	}

	public IEnumerator gameOver ()
	{
		// The fade to black takes about one second of the two-second wait before menuInit loads.
		yield return new WaitForSeconds (1);
		flashMesh.material.color = new Color (0, 0, 0, 0);
		stateFlash = 1;
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("menuInit");
	}

	public void fadeOut ()
	{
		flashMesh.material.color = new Color (0, 0, 0, 0);
		stateFlash = 1;
	}

}
