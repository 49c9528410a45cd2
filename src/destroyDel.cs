/*
 * Destroys its object after del seconds. When af is set, Awake first pushes each direct child that
 * has a rigidbody with force f and torque t, plus random integer offsets.
 */
using System;
using UnityEngine;

[Serializable]
public class destroyDel : MonoBehaviour
{
	public float del;
	public Vector3 f;
	public Vector3 t;
	public bool af;

	public void Awake ()
	{
		if (af) {
			foreach (Transform i in transform) {
				if (i.rigidbody) {
					i.rigidbody.AddForce (f + new Vector3 (UnityEngine.Random.Range (-120, 60), UnityEngine.Random.Range (-140, 60), UnityEngine.Random.Range (-160, 60)));
					
					i.rigidbody.AddTorque (t + new Vector3 (UnityEngine.Random.Range (30, 100), UnityEngine.Random.Range (30, 100), UnityEngine.Random.Range (30, 100)));
				}
			}
		}
		Destroy (this.gameObject, del);
	}

}
