// Stand-in for the PlayHaven ad SDK, not the SDK: an ad service is not rebuilt here. A content
// request shows nothing; it only logs the placement asked for.
using UnityEngine;

public class PlayHavenManager
{
	public static PlayHavenManager instance = new PlayHavenManager();

	public void ContentRequest(string placement)
	{
		Debug.Log("PlayHaven stand-in: content request for " + placement);
	}
}
