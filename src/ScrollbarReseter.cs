using UnityEngine;
using UnityEngine.UI;

// Attach to a Scrollbar or Slider - resets its value to 1 on start.

public class ScrollbarReseter : MonoBehaviour 
{
	/// <summary>
	/// Either component may be absent. A slider's value is clamped to its own min/max range.
	/// </summary>
	void Start ()
	{
		Scrollbar scrollbar = GetComponent<Scrollbar> ();
		if (scrollbar != null) 
		{
			scrollbar.value = 1.0f;
		}

		Slider slider = GetComponent<Slider>();
		if (slider != null)
		{
			slider.value = 1;
		}
	}

}
