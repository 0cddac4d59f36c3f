/*
 * Fits an orthographic camera to the loaded world, sizing it so the whole grid is visible and
 * centring it on the grid, both at start and whenever the world is recreated.
 */
using UnityEngine;

public class CameraSizeController : MonoBehaviour
{
    private Camera _camera;

    private void Start()
    {
        _camera = GetComponent<Camera>();
        WorldPresentationManager.Instance.WorldRecreated += AdjustCamera;

        // Listening for an event can cause a situation where level data is already loaded when initializing this component.
        // That's why data validation is used.
        if (WorldPresentationManager.Instance.WorldReady)
        {
            AdjustCamera();
        }
    }

    private void OnDestroy()
    {
        if (WorldPresentationManager.IsInstantiated)
        {
            WorldPresentationManager.Instance.WorldRecreated -= AdjustCamera;
        }
    }

    private void AdjustCamera()
    {
        AdjustOrthographicSize();
        AdjustPosition();
    }

    private void AdjustOrthographicSize()
    {
        float deviceSizeRatio = (float)Screen.width / Screen.height;
        float worldSizeRatio = (float)WorldPresentationManager.Instance.World.Width / WorldPresentationManager.Instance.World.Height;
        float cSize;

        // A world wider than the screen's aspect is fitted by width: a 10x6 world on a 1080x1920
        // screen gives 10*1920/1080*0.5 - 0.3 ≈ 8.59. Otherwise height decides, so a 6x8 world
        // gives 8/2 - 0.5 = 3.5.
        if (worldSizeRatio > deviceSizeRatio)
        {
            cSize = ((float)WorldPresentationManager.Instance.World.Width * Screen.height / Screen.width) * 0.5f -0.3f;
        }
        else
        {
            cSize = WorldPresentationManager.Instance.World.Height / 2f - 0.5f;
        }

        _camera.orthographicSize = cSize;
    }

    private void AdjustPosition()
    {
        float x = (WorldPresentationManager.Instance.World.Width / 2);
        float y = (WorldPresentationManager.Instance.World.Height / 2);

        // An even dimension moves the centre back half a cell: width 10 gives 5 - 0.5 = 4.5,
        // midway between columns 0 and 9. The z of -10 keeps the camera in front of the world.
        if (WorldPresentationManager.Instance.World.Width % 2 == 0)
        {
            x -= 0.5f;
        }

        if (WorldPresentationManager.Instance.World.Height % 2 == 0)
        {
            y -= 0.5f;
        }

        transform.position = new Vector3(x, y, -10);
    }
}
