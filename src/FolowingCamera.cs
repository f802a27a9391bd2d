/*
 * Keeps the camera at a fixed z distance behind folowingObj. It also slides the camera's height to
 * PositionDown or PositionUp when ControlCanvas.ShowShop calls CamearaDown or CamearaUp. Start
 * records the z offset and the starting height, and Update relies on both values.
 */
using UnityEngine;

public class FolowingCamera : MonoBehaviour
{
	float marginz;
	public float PositionUp;
	public float PositionDown;
	public GameObject folowingObj;
	public float SpeedMoveY;
	float currentPosition;
	float targetPosition;
	public void CamearaDown()
	{
		targetPosition = PositionDown;
	}

	public void CamearaUp()
	{
		targetPosition = PositionUp;
	}
	void Start()
	{
		marginz = folowingObj.transform.position.z - this.transform.position.z;

		currentPosition = this.transform.position.y;
		targetPosition = currentPosition;
	}

	// Update is called once per frame
	void Update()
	{
		if (targetPosition != currentPosition)
		{
			// Moves at most SpeedMoveY per frame. The step is not scaled by frame time.
			this.transform.position = Vector3.MoveTowards(transform.position, new Vector3(this.transform.position.x, targetPosition, this.transform.position.z), SpeedMoveY);
			currentPosition = this.transform.position.y;
			// Snapping to the exact target within 0.1 makes the inequality check above false, so
			// the motion stops.
			if (Mathf.Abs(currentPosition - targetPosition) < 0.1f)
			{
				currentPosition = targetPosition;
				this.transform.position = new Vector3(this.transform.position.x, targetPosition, this.transform.position.z);
			}
		}
		// Applied every frame, even while the height is still moving.
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, folowingObj.transform.position.z - marginz);
	}
}
