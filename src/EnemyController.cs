/*
 * Spawns enemies from a prefab, cycling through four waypoint lanes for five rounds, which makes
 * twenty enemies in all. Each clone is placed at its lane's first waypoint. It then gets that
 * lane's waypoints and the shared MacGuffin through the Enemy setters.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
	public Transform[] waypoints01;
	public Transform[] waypoints02;
	public Transform[] waypoints03;
	public Transform[] waypoints04;
	public GameObject macGuffin;
	public GameObject enemy;
	private float delay = 1;
	
	IEnumerator Start()
	{
		// Five passes over four lanes, with a one second delay after each spawn, make the wave
		// last about twenty seconds.
		for(var i = 0; i < 5; i++)
		{
			SpawnEnemy(1);
			yield return new WaitForSeconds(delay);
			SpawnEnemy(2);
			yield return new WaitForSeconds(delay);
			SpawnEnemy(3);
			yield return new WaitForSeconds(delay);
			SpawnEnemy(4);
			yield return new WaitForSeconds(delay);
		}
	}
	
	void SpawnEnemy(int lane)
	{
		Transform waypointStart = null;
		
		// Lane numbers run from 1 to 4, and the chosen lane's first waypoint gives the spawn
		// position and rotation.
		if(lane == 1)
			waypointStart = waypoints01[0];
		
		else if(lane == 2)
			waypointStart = waypoints02[0];
		
		else if(lane == 3)
			waypointStart = waypoints03[0];
		
		else if(lane == 4)
			waypointStart = waypoints04[0];
		
		GameObject enemyClone = (GameObject)Instantiate(enemy, waypointStart.position, waypointStart.rotation);
		
		if(lane == 1)
			((Enemy)enemyClone.GetComponent(typeof(Enemy))).SetWaypoints(waypoints01);
		
		else if(lane == 2)
			((Enemy)enemyClone.GetComponent(typeof(Enemy))).SetWaypoints(waypoints02);
		
		else if(lane == 3)
			((Enemy)enemyClone.GetComponent(typeof(Enemy))).SetWaypoints(waypoints03);
		
		else if(lane == 4)
			((Enemy)enemyClone.GetComponent(typeof(Enemy))).SetWaypoints(waypoints04);
		
		((Enemy)enemyClone.GetComponent(typeof(Enemy))).SetMacGuffin(macGuffin);
	}
}
