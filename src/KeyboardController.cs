/*
 * A component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
