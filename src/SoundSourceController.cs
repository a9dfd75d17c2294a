/*
 * Creates the sound prefab once per run, and the static flag skips this when a later scene runs
 * this controller again.
 */
using UnityEngine;

public class SoundSourceController : MonoBehaviour 
{
	public GameObject soundSourcePrefab;
	public static bool soundActive = false;

	void Start () 
	{
		if(!soundActive)
		{
			soundActive = true;
			Instantiate(soundSourcePrefab);
		}
	}
}
