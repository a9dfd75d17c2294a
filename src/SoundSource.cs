/*
 * A music source that persists across scenes. The M key or the Gui sound button mutes it by
 * setting the volume to zero, and turning sound back on restores the volume read at start. The
 * static soundOn flag lets the Gui button label follow.
 */
using UnityEngine;
using System.Collections;

public class SoundSource : MonoBehaviour
{	
	public static bool soundOn = true;
	private float volume = 1;
	private bool switching = false;
	
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		// The starting volume is saved so that unmuting restores it instead of full volume.
		volume = audio.volume;
	}
	
	void Update()
	{
		// One switch a press; the 0.3 second lock stops presses that come quicker.
		if(Input.GetKeyDown(KeyCode.M))
			StartCoroutine(SwitchSoundOff());
	}
	
	public IEnumerator SwitchSoundOff()
	{
		if(!switching)
		{
			switching = true;
			soundOn = !soundOn;
			
			if(soundOn)
				audio.volume = volume;
			
			else
				audio.volume = 0;
			
			yield return new WaitForSeconds(0.3f);
			switching = false;
		}
	}
}
