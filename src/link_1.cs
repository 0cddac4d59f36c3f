using UnityEngine;

 public class link_1 : MonoBehaviour
{	
	/// <summary>
	/// Passes a fixed address to the platform, which opens it outside the game.
	/// </summary>
	public void UrlLinkOrWeb()
	{
		Application.OpenURL ("http://game-home.example");
	}
}
