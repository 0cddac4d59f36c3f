/*
 * Builds one combined mesh for a world's walls or floor. Each tile with a sprite becomes a
 * WorldMeshData, then its own small mesh, which is moved to the tile's grid position and merged
 * into a single Mesh. The temporary per-tile meshes are then destroyed, and the caller owns the
 * result.
 */
using System.Collections.Generic;
using Assets.Scripts.Models;
using UnityEngine;
using Assets.Scripts.Enumerators;

public static class WorldMeshGenerator {

    public static Mesh GenerateWallsMesh(World world) {
        return CreateMeshForWalls(world.Tiles, world);
    }

    public static Mesh GenerateFloorMesh(World world) {
        return CreateMeshForStaticTiles(world.FloorTiles);
    }

    public static Mesh GeneratePropsMesh() {
        return null;
    }


    /// <summary>
    /// Scans the whole array and keeps only tiles for which SpritesProvider returns a floor sprite.
    /// Tiles whose X and Y have the same parity are tinted grey (0.5) and the rest stay white. For
    /// example, (0,0) and (1,1) are grey, while (1,0) and (0,1) are white. Parity uses the tile's
    /// own X and Y, not the array indices.
    /// </summary>
    private static Mesh CreateMeshForStaticTiles(StaticTile[,] tiles) {
        List<WorldMeshData> spritesData = new List<WorldMeshData>();

        int xCount = tiles.GetLength(0);
        int yCount = tiles.GetLength(1);


        for (int i = 0; i < xCount; i++) {
            for (int j = 0; j < yCount; j++) {
                StaticTile tile = tiles[i, j];

                Sprite sprite = SpritesProvider.GetSpriteForFloor(tile);
                if (sprite != null) {

                    if ((tile.X % 2 == 0 && tile.Y % 2 == 0) || (tile.X % 2 != 0 && tile.Y % 2 != 0))
					{
                        spritesData.Add(new WorldMeshData(sprite, tile.X, tile.Y, new Color(0.5f, 0.5f, 0.5f)));
                    }
					else
					{
                        spritesData.Add(new WorldMeshData(sprite, tile.X, tile.Y));
                    }

                }
            }
        }

        return CreateMeshFromSprites(spritesData.ToArray());
    }

    /// <summary>
    /// Null cells and tiles that are not walls are skipped. The wall sprite is chosen from both the
    /// tile and the world.
    /// </summary>
    private static Mesh CreateMeshForWalls(Tile[,] tiles, World world) {
        List<WorldMeshData> spritesData = new List<WorldMeshData>();

        int xCount = tiles.GetLength(0);
        int yCount = tiles.GetLength(1);


        for (int i = 0; i < xCount; i++) {
            for (int j = 0; j < yCount; j++) {
                Tile tile = tiles[i, j];

                if (tile != null) {
                    if (tile.Type == TileType.Wall) {
                        Sprite sprite = SpritesProvider.GetSpriteForWall(tile, world);

                        spritesData.Add(new WorldMeshData(sprite, tile.X, tile.Y));
                    }

                }
            }
        }

        return CreateMeshFromSprites(spritesData.ToArray());
    }

    /// <summary>
    /// One temporary GameObject is moved to each tile's position, and its localToWorldMatrix is
    /// copied into that CombineInstance as a plain translation. An entry whose sprite produced no
    /// mesh leaves its CombineInstance empty. Merging with mergeSubMeshes true gives a single
    /// submesh.
    /// </summary>
    private static Mesh CreateMeshFromSprites(
        WorldMeshData[] spritesMeshDatas) {
        int i;
        CombineInstance[] combine = new CombineInstance[spritesMeshDatas.Length];
        Transform parentTransform = new GameObject().transform;

        for (i = 0; i < spritesMeshDatas.Length; i++) {
            Mesh mesh = spritesMeshDatas[i].GenerateMeshFromSprite();
            if (mesh != null) {
                combine[i].mesh = mesh;
                parentTransform.position = spritesMeshDatas[i].Position;
                combine[i].transform = parentTransform.localToWorldMatrix;
            }
        }

        Mesh meshCombined = new Mesh();
        meshCombined.CombineMeshes(combine, true);
        // The helper object and the per-tile meshes are needed no longer once combined.
        Object.Destroy(parentTransform.gameObject);
        for (i = 0; i < combine.Length; i++)
            if (combine[i].mesh != null)
                Object.Destroy(combine[i].mesh);
        return meshCombined;
    }
}
