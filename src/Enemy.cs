/*
 * Moves an enemy along its waypoint lane and shoots the player when it is within 20 units, or
 * shoots its assigned MacGuffin once it rests at the last waypoint. Update finds the player, then
 * MoveToAttack picks a target each frame and starts a firing coroutine. The shared canFire flag
 * keeps shots two seconds apart, however many coroutines start. A spawner supplies the waypoints
 * and the MacGuffin through the setters. TakeDamage flashes the display and destroys the enemy
 * when health reaches zero.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour 
{
	public int health = 100;
	public float speed = 20f;
	public float activationRange = 0.5f;
	public Transform[] waypoints;
	public GameObject macGuffin;	
	public GameObject remains;
	public GameObject projectile;
	public Transform creationPoint;
	/// <summary>
	/// Set once the last waypoint is within activationRange and never cleared, so the enemy stays
	/// parked and attacking from then on.
	/// </summary>
	private bool reachedTarget = false;
	private int currentWaypointIndex = 0;
	private bool canFire = true;
	public Transform currentWaypoint;
	public Transform lastWaypoint;
	public GameObject player;
	public Material materialLightUp;
	private Material materialBasic;
	public GameObject display;
	public AudioClip hitSound;
	public AudioClip fireSound;
	
	void Start()
	{
		// The starting material is kept so Flash can restore it after the highlight.
		materialBasic = display.renderer.material;
	}
	
	void Update()
	{
		// Player lookup is repeated every frame until found; with no player MoveToAttack keeps to the path.
		if(!player)
			player = GameObject.FindGameObjectWithTag("Player");
				
		MoveToAttack();
	}
	
	IEnumerator Flash()
	{
		display.renderer.material = materialLightUp;
		yield return new WaitForSeconds(0.1f);
		display.renderer.material = materialBasic;
	}
	
	void MoveToAttack()
	{
		// Player range is checked before anything else, so a nearby player stops path movement for
		// that frame.
		if(player && Vector3.Distance(transform.position, player.transform.position) <= 20)
			StartCoroutine(AttackPlayer());
			
		else if(waypoints.Length > 0)
		{
			currentWaypoint = waypoints[currentWaypointIndex];
			lastWaypoint = waypoints[waypoints.Length - 1];
			
			if(!reachedTarget && lastWaypoint)
			{
				if(Vector3.Distance(transform.position, lastWaypoint.transform.position) <= activationRange)
					reachedTarget = true;
			}
			
			// At rest it attacks the MacGuffin it was told.
			if(reachedTarget)
			{
				StartCoroutine(Attack());
				return;
			}
			
			// The index stops at the last waypoint, and arriving there is handled by reachedTarget
			// instead.
			if(currentWaypoint && Vector3.Distance(transform.position, currentWaypoint.transform.position) <= activationRange)
			{
				if(currentWaypointIndex < waypoints.Length - 1)
					currentWaypointIndex += 1;					
			}
			
			if(currentWaypoint)
				transform.LookAt(currentWaypoint.transform);
			
			// Moves forward along local z after LookAt; for example, speed 20 with a 0.02 second
			// frame moves 0.4 units.
			transform.Translate(0, 0, speed * Time.deltaTime);
		}
	}
	
	IEnumerator AttackPlayer()
	{
		transform.LookAt(player.transform.position);
		
		// A coroutine starts every frame the player is in range, but only the one that finds
		// canFire true shoots; the rest end at once.
		if(canFire)
		{
			canFire = false;
			
			if(projectile)
				Instantiate(projectile, creationPoint.transform.position, creationPoint.transform.rotation);
			
			yield return new WaitForSeconds(2f);
			
			canFire = true;
		}
	}
	
	IEnumerator Attack()
	{
		if(macGuffin)
		{
			transform.LookAt(macGuffin.transform.position);
			
			if(canFire)
			{
				canFire = false;
				
				if(projectile)
					Instantiate(projectile, creationPoint.transform.position, creationPoint.transform.rotation);
				
				// Unlike AttackPlayer, shots at the MacGuffin play the fire sound.
				audio.PlayOneShot(fireSound);
				
				yield return new WaitForSeconds(2f);
				
				canFire = true;
			}
		}
	}
	
	public void SetWaypoints(Transform[] newWaypoints)	//needed by spawner
	{
		// Copies into the existing array, so the prefab's waypoints array must already be at least
		// as long as the lane passed in.
		for(int x = 0; x < newWaypoints.Length; x++)
			waypoints[x] = newWaypoints[x];
	}
	
	public void SetMacGuffin(GameObject newMacGuffin)
	{
		macGuffin = newMacGuffin;
	}
	
	public void SelfDestruct()
	{
		if(remains)
			Instantiate(remains, transform.position, transform.rotation);
		
		Destroy(gameObject);
	}
	
	public void TakeDamage(int damage)
	{
		StartCoroutine(Flash());
		audio.PlayOneShot(hitSound);
		
		health -= damage;
		
		// Health is clamped to zero before the object is replaced by its remains and destroyed.
		if(health <= 0)
		{
			health = 0;
			SelfDestruct();
		}
	}
}
