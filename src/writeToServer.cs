/*
 * Returns the device's unique identifier as a player id and holds a server address.
 */
using UnityEngine;

public class writeToServer {
	public string url = "127.0.0.1/writeToAlienGuy.php";
	
	public string createPlayerId(){
		return SystemInfo.deviceUniqueIdentifier;
	}

	
	public static void writeRun(Answer a)
	{
		
	}

}
