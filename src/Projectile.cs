/*
 * Flies forward along its spawn rotation and is destroyed after lifetime seconds. It goes earlier
 * if its trigger meets an Enemy, which takes its damage, or a Wall.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour 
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
		if(other.CompareTag("Enemy"))
		{			
			((Enemy)other.GetComponent(typeof(Enemy))).TakeDamage(damage);
			SelfDestruct();
		}
		
		else if(other.CompareTag("Wall"))
		{
			SelfDestruct();
		}
	}
}
