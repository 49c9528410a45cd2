using UnityEngine;

[System.Serializable]
public class forceTorqueChildren : MonoBehaviour {
	public float del; // delay pra destroict
	public Vector3 f; // quanto mais maior mais vai jogar excesso de obj
	public Vector3 t; // quant + + tf o obj cair e rotaciona + +++
	
	public void Awake () {
	
		// Only children that have a rigidbody get pushed.
		foreach(Transform a in transform){
			if(a.rigidbody){
				// Random.Range takes the two limits in either order, so x and z fall between -f
				// and +f while y falls between f.y and f.y+50.
				a.rigidbody.AddForce(Random.Range(f.x,-f.x),Random.Range(f.y,f.y+50),Random.Range(f.z,-f.z));//força excessiva no objeto
				a.rigidbody.AddTorque(Random.Range(t.x,-t.x),Random.Range(t.y,-t.y),Random.Range(t.z,-t.z));//rotação no obj
			}
			
		}
		
		// A del of zero or less keeps the object.
		if(del > 0)
			Destroy(gameObject,del);
	}
}
