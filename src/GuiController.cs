/*
 * Creates the Gui prefab once per run, and the static flag stops later scene loads from making a
 * second copy.
 */
using UnityEngine;

public class GuiController : MonoBehaviour 
{
	public GameObject guiPrefab;
	public static bool guiActive = false;

	void Start () 
	{
		if(!guiActive)
		{
			guiActive = true;
			Instantiate(guiPrefab);
		}
	}
}
