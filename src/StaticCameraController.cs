/*
 * Renders the static layer on demand into a RenderTexture sized to the screen. The result is shown
 * on a child quad that is sized to fill the camera's orthographic view.
 */
using Assets.Scripts.GameState;
using UnityEngine;

public class StaticCameraController : SingletonPerSceneMonoBehaviour<StaticCameraController> {

    [SerializeField]
    private RenderTexture _staticLayerRenderTexture;

    private Camera _staticLayerCamera;
    private MeshRenderer _staticLayerQuadMeshRenderer;

    protected override void Awake() {
        base.Awake();
        _staticLayerCamera = GetComponent<Camera>();
        Initialize();
    }

    /// <summary>
    /// Height is twice orthographicSize and width follows the screen aspect. Example: size 5 at
    /// 1920x1080 gives 10 by about 17.78.
    /// </summary>
    private void SetupQuad() {
        float cameraHeight = _staticLayerCamera.orthographicSize * 2;
        float cameraWidth = cameraHeight * Screen.width / Screen.height;
        var scaleValues = new Vector3(cameraWidth, cameraHeight, 1); 
        _staticLayerQuadMeshRenderer.transform.localScale = scaleValues;
    }

    /// <summary>
    /// Requires a child with a MeshRenderer. The quad takes the camera's x and y with z negated.
    /// </summary>
    private void Initialize() {
        _staticLayerRenderTexture.width = Screen.width;
        _staticLayerRenderTexture.height = Screen.height;
        _staticLayerCamera.targetTexture = _staticLayerRenderTexture;

        _staticLayerQuadMeshRenderer = GetComponentInChildren<MeshRenderer>();
        _staticLayerQuadMeshRenderer.transform.position  = new Vector3(transform.position.x, transform.position.y, -transform.position.z);
        _staticLayerQuadMeshRenderer.sortingLayerName = "Default";
        _staticLayerQuadMeshRenderer.sortingOrder = 0;

    }

    /// <summary>
    /// The quad is resized before each render so that a changed screen aspect is picked up.
    /// </summary>
    public void RenderStaticLayer() {

        SetupQuad();
        _staticLayerCamera.Render();
    }
}
