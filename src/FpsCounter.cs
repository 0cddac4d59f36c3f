/*
 * Shows the average frame rate in this object's Text, refreshed once per window.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    [SerializeField]
    private float _fpsDeltaTimeThingy = 5f;
    private Text _fpsCounter;
    private float _timePassed;
    private int _frames;

    private void Awake()
    {
        _fpsCounter = GetComponent<Text>();
    }

    private void Update()
    {
        _frames++;
        _timePassed += Time.deltaTime;

        if (_timePassed > _fpsDeltaTimeThingy)
        {
            // 300 frames in 5.02 seconds shows about 59.76, and then both counters reset.
            _fpsCounter.text = string.Format("FPS: {0}", _frames / _timePassed);
            _timePassed = 0;
            _frames = 0;
        }
    }
}
