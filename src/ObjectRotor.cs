using UnityEngine;


public class ObjectRotor : MonoBehaviour
{

    [SerializeField]
    private float _speed = 1.0f;

    // Update is called once per frame
    void Update()
    {
        // Speed is degrees per second around Z, independent of frame rate.
        transform.Rotate(0f, 0f, _speed * Time.deltaTime);
    }
}
