/*
 * Drives the player vehicle while Gui.state is inGame. It moves through a CharacterController
 * using two axes, turns a turret toward the mouse on the ground plane, and fires with space or the
 * left mouse button. Damage flashes the display and copies health into Gui.health. At zero health
 * the player is destroyed and Gui switches to game over. The Gui reference is found by tag in
 * Update.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour 
{
	public float speed = 25f;
	private int health = 100;
	public GameObject projectile;
	public GameObject display;
	public Transform targetting;
	public Transform targettingArrow;
	public GameObject[] wheelsLeft;
	public GameObject[] wheelsRight;
	public GameObject remains;
	private bool canFire = true;
	private Gui guiObject;
	public Material materialLightUp;
	private Material materialBasic;
	public AudioClip hitSound;
	public AudioClip fireSound;
	
	void Start()
	{
		materialBasic = display.renderer.material;
	}
	
	IEnumerator Flash()
	{
		display.renderer.material = materialLightUp;
		yield return new WaitForSeconds(0.1f);
		display.renderer.material = materialBasic;
	}
	
	void Update()
	{
		if(!guiObject)
			guiObject = (Gui)GameObject.FindGameObjectWithTag("Gui").GetComponent(typeof(Gui));
		
		// Input is ignored in every other state, so the player stays still on the menu, game over
		// and success screens.
		if(Gui.state == "inGame")
		{
			Movement();
			Targetting();
			
			if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Mouse0))
				StartCoroutine(Fire());
		}
	}
	
	IEnumerator Fire()
	{
		// Fire starts each frame the key is held, and canFire lets one shot through every 0.35
		// seconds.
		if(canFire)
		{
			canFire = false;
			
			if(projectile)
				Instantiate(projectile, targettingArrow.transform.position, targettingArrow.transform.rotation);
			
			audio.PlayOneShot(fireSound);
			
			yield return new WaitForSeconds(0.35f);
			
			canFire = true;
		}
	}
	
	public void TakeDamage(int damage)
	{
		StartCoroutine(Flash());
		audio.PlayOneShot(hitSound);
		
		health -= damage;
		
		if(health <= 0)
		{
			health = 0;
			SelfDestruct();
		}
		
		Gui.health = health;
	}
	
	public void SelfDestruct()
	{
		if(remains)
			Instantiate(remains, transform.position, transform.rotation);		
		
		guiObject.EndGame();
		
		Destroy(gameObject);
	}
	
	public void Movement()
	{
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
       
		// The two axes are mixed into a diagonal frame. HorizontalLeft 1 alone gives (1, 0, 1),
		// and VerticalLeft 1 alone gives (-1, 0, 1). Both together give (0, 0, 2), which moves
		// faster than either alone.
		Vector3 direction = new Vector3(Input.GetAxis("HorizontalLeft") - Input.GetAxis("VerticalLeft"), 0, Input.GetAxis("HorizontalLeft") + Input.GetAxis("VerticalLeft"));
		
		controller.Move(direction * speed * Time.deltaTime);
		
		if(Input.GetAxis("HorizontalLeft") != 0 || Input.GetAxis("VerticalLeft") != 0)
		{
			// Wheel spin grows with input size; for example, both axes at 1 give 350 degrees a
			// second. The right wheels turn with the opposite sign.
			float rotationMultiplier = 175 * (Mathf.Abs(Input.GetAxis("HorizontalLeft")) + Mathf.Abs(Input.GetAxis("VerticalLeft")));
			
			for(int i = 0; i < wheelsLeft.Length; i++)
				wheelsLeft[i].transform.Rotate(rotationMultiplier * Time.deltaTime, 0, 0);
			
			for(int i = 0; i < wheelsRight.Length; i++)
				wheelsRight[i].transform.Rotate(-rotationMultiplier * Time.deltaTime, 0, 0);
		}
		
		
		if(Input.GetAxis("HorizontalLeft") != 0 || Input.GetAxis("VerticalLeft") != 0)
		{
			Vector3 position = transform.position + new Vector3(Input.GetAxis("HorizontalLeft") - Input.GetAxis("VerticalLeft"), 0, Input.GetAxis("HorizontalLeft") + Input.GetAxis("VerticalLeft"));
			// The display turns toward a point one movement step ahead, eased at six times
			// deltaTime per frame rather than snapping.
			Quaternion rotation = Quaternion.LookRotation(position - display.transform.position);
			display.transform.rotation = Quaternion.Slerp(display.transform.rotation, rotation, Time.deltaTime * 6f);
		}			
	}
	
	public void Targetting()
	{
		float turnSpeed = 12f;
		
		// A plane at the player's height makes the aim point the cursor's ground position. If the
		// ray never meets that plane, the turret keeps its current rotation.
		Plane groundPlane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float rayDistance = 0;
		
		if(groundPlane.Raycast(ray, out rayDistance))
		{
			Vector3 cursorPosition = ray.GetPoint(rayDistance);
			Quaternion rotation = Quaternion.LookRotation(cursorPosition - targetting.transform.position);
			targetting.transform.rotation = Quaternion.Slerp(targetting.transform.rotation, rotation, turnSpeed * Time.deltaTime);
		}	
	}
}
