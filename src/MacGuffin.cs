/*
 * Tracks the objective's health and copies it into Gui.integrity on each hit. Update destroys the
 * object at zero and tells Gui the game is over.
 */
using UnityEngine;

public class MacGuffin : MonoBehaviour 
{
	public int health = 100;
	public GameObject remains;
	private Gui guiObject;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(!guiObject)
			guiObject = (Gui)GameObject.FindGameObjectWithTag("Gui").GetComponent(typeof(Gui));
		
		// Destruction is left to Update, so it happens at the next Update after health reaches
		// zero.
		if(health <= 0)
		{
			health = 0;
			SelfDestruct();
		}
	}
	
	public void TakeDamage(int damage)
	{
		health -= damage;
		
		if(health <= 0)
			health = 0;
		
		Gui.integrity = health;
	}
	
	public void SelfDestruct()
	{
		if(remains)
			Instantiate(remains, transform.position, transform.rotation);
		
		guiObject.EndGame();
		
		Destroy(gameObject);
	}
}
