/*
 * Waits start_delay seconds, then moves the object by translation per second during move_time, and
 * destroys it self_destruct_delay seconds after stopping if destroy is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SingularMove : MonoBehaviour {
	public float move_time = 3f;
	public float start_delay = 3f;
	public float self_destruct_delay = 5f;
	public bool destroy = true;
	public Vector3 translation = new Vector3(0, 0, 0);
	private bool is_moving;

	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(start_delay);
		is_moving = true;
		yield return new WaitForSeconds(move_time);
		is_moving = false;
		yield return new WaitForSeconds(self_destruct_delay);
		if (destroy) Destroy(gameObject);
	}

	public virtual void FixedUpdate () {
		// Translate defaults to local space, so translation (0,1,0) over three seconds lifts the
		// object about three units.
		if (is_moving) transform.Translate(translation * Time.deltaTime);
	}
}
