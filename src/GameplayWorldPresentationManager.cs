/*
 * Builds the gameplay view of a world. Tiles become child objects grouped under wall, prop and
 * other containers, while the floor and the walls are each drawn as one generated mesh. After
 * drawing, the static camera renders both meshes once, and their objects are then deactivated.
 * Reloading a level closes the loading doors, restarts the game behind them and reopens them.
 */
using Assets.Scripts.Enumerators;
using System.Collections;
using UnityEngine;

public class GameplayWorldPresentationManager : WorldPresentationManager
{

    public Material FloorMaterial;
    public Material WallsMaterial;

    private GameObject _floorRenderLayer;
    private GameObject _wallsRenderLayer;

    protected override void Start()
    {
        Application.targetFrameRate = 60;

        WallsContainer = new GameObject("Walls").transform;
        PropsContainer = new GameObject("Props").transform;
        OtherObjects = new GameObject("Other").transform;

        WallsContainer.SetParent(transform);
        PropsContainer.SetParent(transform);
        OtherObjects.SetParent(transform);

        // The containers exist before initialization starts, since DrawTile parents every tile
        // into them.
        StartCoroutine(StandaloneInitialization());
    }

    protected override void DrawWorld()
    {
        base.DrawWorld();
        StartCoroutine(RenderStatic());
    }

    /// <summary>
    /// Waits until the end of the frame so the newly built meshes are present when the static layer
    /// is rendered.
    /// </summary>
    IEnumerator RenderStatic()
    {
        yield return new WaitForEndOfFrame();
        StaticCameraController.Instance.RenderStaticLayer();
        _floorRenderLayer.SetActive(false);
        _wallsRenderLayer.SetActive(false);
    }

    protected override void DrawFloor()
    {
        if (_floorRenderLayer == null)
        {
            _floorRenderLayer = new GameObject("Floor Render Layer");
            _floorRenderLayer.layer = 9;


            _floorRenderLayer.transform.position = _floorRenderLayer.transform.position.WithZ(3);
            _floorRenderLayer.transform.parent = transform;
        }

        // Reactivated on each redraw because RenderStatic deactivates it after rendering.
        _floorRenderLayer.SetActive(true);

        var mesh = WorldMeshGenerator.GenerateFloorMesh(World);

        PopulateRenderLayer(mesh, FloorMaterial, _floorRenderLayer);
    }

    protected void DrawWalls()
    {
        if (_wallsRenderLayer == null)
        {
            _wallsRenderLayer = new GameObject("Walls Render Layer");
            _wallsRenderLayer.layer = 9;

            _wallsRenderLayer.transform.parent = transform;
        }

        _wallsRenderLayer.SetActive(true);

        Mesh mesh = WorldMeshGenerator.GenerateWallsMesh(World);

        PopulateRenderLayer(mesh, WallsMaterial, _wallsRenderLayer);
    }

    protected override void DrawTiles()
    {
        base.DrawTiles();
        // Walls are regenerated on every tile redraw, after the base pass, so the mesh matches the
        // current world.
        DrawWalls();
    }

    private void PopulateRenderLayer(Mesh mesh, Material material, GameObject renderLayer)
    {
        MeshFilter renderLayerMeshFilter = renderLayer.GetComponent<MeshFilter>();
        MeshRenderer renderLayerMeshRenderer = renderLayer.GetComponent<MeshRenderer>();
        // The filter and the renderer are added together, so a missing filter means neither exists
        // yet. A layer reused by a redraw keeps both and only swaps the mesh and material.
        if (renderLayerMeshFilter == null)
        {
            renderLayerMeshFilter = renderLayer.AddComponent<MeshFilter>();
            renderLayerMeshRenderer = renderLayer.AddComponent<MeshRenderer>();
        }

        renderLayerMeshFilter.mesh = mesh;
        renderLayerMeshRenderer.material = material;
    }

    protected override void DrawTile(Tile tile)
    {
        var tileBehaviour = TileFactory.CreateTileBehaviour(tile, World);

        if (tile.Type == TileType.Player)
        {
            Robot = (RobotBehaviour)tileBehaviour;
            tileBehaviour.transform.SetParent(OtherObjects);
        }
        else if (tile.Type == TileType.Wall)
        {
            tileBehaviour.transform.SetParent(WallsContainer);

            // Wall tiles lose their sprite because the walls mesh draws them.
            Destroy(tileBehaviour.GetComponent<SpriteRenderer>());
        }
        else
        {
            tileBehaviour.transform.SetParent(OtherObjects);
        }

        // Every drawn tile is recorded with its behaviour in GameData.TileGoMap.
        GameData.TileGoMap.Add(tile, tileBehaviour);
    }

    public override void ReloadLevel()
    {
        ControlsListener.DisableControls();
        StartCoroutine(RestartCoroutine());
    }

    private IEnumerator RestartCoroutine()
    {
        // The flag stays set from before the doors close until after they reopen and the restart
        // event is raised.
        _isRestarting = true;

        yield return LoadingScreenBehaviour.Instance.ShowDoors();

        GameLogicManager.Instance.RestartGame();

        yield return new WaitForSeconds(0.1f);
        yield return LoadingScreenBehaviour.Instance.HideDoors();

        RiseRestartCompletedEvent();
        _isRestarting = false;
    }
}
