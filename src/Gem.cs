/*
 * A pickup that spins about its local y axis. When the Player touches its trigger, it adds its
 * value to the static score shown by Gui and destroys itself.
 */
using UnityEngine;

public class Gem : MonoBehaviour 
{
	public float rotationSpeed = 15f;
	public int currencyValue = 25;
	public GameObject remains;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		Vector3 angles = transform.localEulerAngles;
		// At 15 degrees a second, one full turn takes 24 seconds.
		angles.y += rotationSpeed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			SelfDestruct();
		}
	}
	
	public void SelfDestruct()
	{
		if(remains)
			Instantiate(remains, transform.position, transform.rotation);
		
		Gui.score += currencyValue;
		
		Destroy(gameObject);
	}
}
