/*
 * Keeps this object's position on the assigned anchor every frame, copying position only and not
 * rotation.
 */
using UnityEngine;

public class Anchor : MonoBehaviour 
{
	public Transform anchor;

	void Update () 
	{
		if(anchor)
			transform.position = anchor.transform.position;
	}
}
