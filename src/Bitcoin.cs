/*
 * Spins a pickup that rides DistanceAboveObject above FollowObj. After Remove, it drops 10 units,
 * stays detached, and destroys itself about 2 seconds later.
 */
using UnityEngine;

public class Bitcoin : MonoBehaviour
{
	public Transform FollowObj { get; set; }
	public float SpeedRotation;
	public float DistanceAboveObject;
	float timeScene;
	void Start()
	{
	}
	void Update()
	{
		if (FollowObj)
		{
			this.transform.position = FollowObj.position + Vector3.up * DistanceAboveObject;
		}
		transform.Rotate(Vector3.up, SpeedRotation);
		// timeScene stays 0 until Remove runs, so the destroy timer only starts after removal.
		if (timeScene > 0)
		{
			if (Time.timeSinceLevelLoad - timeScene > 2f)
				Destroy(this.gameObject);
		}
	}
	public void Remove()
	{
		FollowObj = null;
		transform.position += Vector3.down * 10;
		timeScene = Time.timeSinceLevelLoad;
	}
}
