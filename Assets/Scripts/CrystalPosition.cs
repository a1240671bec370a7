/*
 * An editor-visible marker, drawn as a blue sphere, that reports its world position.
 */
using UnityEngine;

public class CrystalPosition : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
	
	public Vector3 GetPosition()
	{
		return transform.position;
	}
	
}
