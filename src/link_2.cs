using UnityEngine;

 public class link_2 : MonoBehaviour
{	
	/// <summary>
	/// Passes a fixed address to the platform, which opens it outside the game.
	/// </summary>
	public void UrlLinkOrWeb()
	{
		Application.OpenURL ("http://studio-one.example");
	}
}
