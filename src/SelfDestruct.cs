/*
 * Destroys its own game object once lifetime seconds have passed after Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SelfDestruct : MonoBehaviour {
	public float lifetime = 5f;

	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(lifetime);
		Destroy(gameObject);
	}
}
