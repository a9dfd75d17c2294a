using System;

/// <summary>
/// Gives the random first names that the name screen offers; each fits the name field's 15 characters.
/// </summary>
public class NameGenerator
{
	private string[] firstNames = { "Ada", "Boris", "Carla", "Dmitri", "Elena", "Felix", "Greta", "Hector", "Ingrid", "Jasper", "Katja", "Leopold" };
	private Random random = new Random();
	
	public string getFirstName()
	{
		return firstNames[random.Next(firstNames.Length)];
	}
}
