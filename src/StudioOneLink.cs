/*
 * Component with one public method that opens a fixed web page through Application.OpenURL.
 */
using UnityEngine;

 public class StudioOneLink : MonoBehaviour
{	
	public void UrlLinkOrWeb()
	{
		Application.OpenURL ("http://studio-one.example");
	}
}
