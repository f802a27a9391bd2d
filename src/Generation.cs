/*
 * Caps the frame rate at 60 with vsync off. It then creates 14 random rock prefabs under "Map" and
 * tags them "Rock". Next places a rock 40 units beyond the last one, at a random x within ±12 and
 * a random yaw. Next may also attach a following Bitcoin. Because currentZ only grows, calling
 * Next on an existing rock moves it ahead of all the others.
 */
using UnityEngine;

public class Generation : MonoBehaviour
{
	public GameObject[] rocks;
	float currentZ;
	public GameObject bitcoin;
	float rangeSpawn = 12;
	public void Next(GameObject obj)
	{
		currentZ += 40;
		obj.transform.position = new Vector3(Random.Range(-rangeSpawn, rangeSpawn), 0, currentZ);
		obj.transform.rotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
		// Random.Range(0, 100) returns 0–99, so "<= 10" covers 11 values, an 11% chance.
		if (Random.Range(0, 100) <= 10)
		{
			GameObject b = Instantiate(bitcoin, obj.transform.position + Vector3.up * 3, Quaternion.identity);
			b.GetComponent<Bitcoin>().FollowObj = obj.transform;
		}
	}

	// Use this for initialization
	void Start()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		// i runs from 1 to 14, giving 14 rocks, with the first one at z = 40.
		for (int i = 1; i < 15; i++)
		{
			GameObject obj = Instantiate(rocks[Random.Range(0, rocks.Length)]);
			obj.transform.parent = GameObject.Find("Map").transform;
			obj.tag = "Rock";
			Next(obj);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
