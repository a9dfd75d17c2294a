/*
 * Flies and expires like the player's shot, but damages the MacGuffin or the Player on trigger
 * contact. It is also destroyed when it meets a Wall.
 */
using UnityEngine;
using System.Collections;

public class ProjectileEnemy : MonoBehaviour 
{
	public int damage = 15;
	public float speed = 25f;
	public GameObject remains;
	public float lifetime = 3;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(lifetime);
		
		Destroy(gameObject);
	}
	
	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
	
	public void SelfDestruct()
	{
		if(remains)
			Instantiate(remains, transform.position, transform.rotation);
		
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("MacGuffin"))
		{			
			((MacGuffin)other.GetComponent(typeof(MacGuffin))).TakeDamage(damage);
			SelfDestruct();
		}
		
		// This check is separate from the MacGuffin one, and the Wall branch runs only when the
		// other collider is not tagged Player.
		if(other.CompareTag("Player"))
		{			
			((Player)other.GetComponent(typeof(Player))).TakeDamage(damage);
			SelfDestruct();
		}
		
		else if(other.CompareTag("Wall"))
		{
			SelfDestruct();
		}
	}
}
