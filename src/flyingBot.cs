/// <summary>
/// Debris spawned by plasmaHit; it tumbles upward and explodes on its own.
/// </summary>
[System.Serializable]
public class flyingBot : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject explo;
	public virtual void Update()
	{
	}

	/// <summary>
	/// Start runs as a coroutine; the random 1..2 s delay keeps several wrecks from
	/// exploding together.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		this.rigidbody.velocity = new UnityEngine.Vector3(0, UnityEngine.Random.Range(6, 12), 0);
		this.rigidbody.angularVelocity = new UnityEngine.Vector3(UnityEngine.Random.Range(30, 100), UnityEngine.Random.Range(30, 100), UnityEngine.Random.Range(30, 100));
		yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1F, 2F));
		UnityEngine.Object.Instantiate(explo, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
