/*
 * Hides the renderer for startDelay seconds, then shows it for lifetime seconds, then lowers its
 * material alpha every physics step, and destroys the object five seconds after the fade begins.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SingularFade : MonoBehaviour {
	public float startDelay;
	public float lifetime = 6f;
	public float fadingRate = 0.5f;
	private float transparency = 1f;
	private bool transparencyActivated;

	public virtual IEnumerator Start () {
		renderer.enabled = false;
		yield return new WaitForSeconds(startDelay);
		renderer.enabled = true;
		yield return new WaitForSeconds(lifetime);
		transparencyActivated = true;
		yield return new WaitForSeconds(5f);
		Destroy(gameObject);
	}

	public virtual void FixedUpdate () {
		if (transparencyActivated) fade_out();
	}

	public virtual void fade_out () {
		// In FixedUpdate, deltaTime is the fixed step, so a fadingRate of 0.5 takes alpha from 1
		// to 0 in two seconds.
		transparency -= fadingRate * Time.deltaTime;
		renderer.material.SetColor("_Color", new Color(1, 1, 1, transparency));
	}
}
