/*
 * Ends the run in success once enough parts are collected and the player comes within 20 units.
 * The activated flag stops this from firing more than once.
 */
using UnityEngine;

public class Ship : MonoBehaviour 
{
	private GameObject player;
	private bool activated = false;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(!player)
			player = GameObject.FindGameObjectWithTag("Player");

		if(Gui.score >= Gui.numberOfParts)
		{
			if(player && Vector3.Distance(transform.position, player.transform.position) <= 20 && !activated)
				EndGame();
		}
	}
	
	public void EndGame()
	{
		activated = true;
		
		Gui.state = "success";
		
		// ExternalCall runs a named function in the page hosting a web player build, here passing
		// a stat name and value.
		Application.ExternalCall("kongregate.stats.submit", "escaped", 1);
	}
}
