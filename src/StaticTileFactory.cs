/*
 * Creates scene objects for static floor and prop tiles. Sprites, material and prop objects come
 * from SpritesProvider, and each result is named after the tile's sprite name.
 */
using UnityEngine;

public static class StaticTileFactory {

    public static GameObject CreateFloorGameObject(StaticTile tile) {
        var floorGameObject = new GameObject(tile.SpriteName,new System.Type[] { typeof(SpriteRenderer) });

        // A tile with no sprite name still gets an object, but it is inactive and has no sprite,
        // so this method never returns null.
        if (string.IsNullOrEmpty(tile.SpriteName)) {
            floorGameObject.SetActive(false);
            return floorGameObject;
        }
        floorGameObject.SetActive(true);
        floorGameObject.name = string.Format("Floor - {0}", tile.SpriteName);
        floorGameObject.GetComponent<SpriteRenderer>().sprite = SpritesProvider.GetSpriteForFloor(tile);
        floorGameObject.GetComponent<SpriteRenderer>().material = SpritesProvider.FloorMaterial;
        return floorGameObject;
    }

    /// <summary>
    /// Returns null when SpritesProvider supplies no prop. Only a non-null result is renamed.
    /// </summary>
    public static GameObject CreatePropGameObject(StaticTile tile) {

        var propGameObject = SpritesProvider.GetPropGameObject(tile);

        if (propGameObject != null) {
            propGameObject.name = string.Format("Prop - {0}", tile.SpriteName);
        }

        return propGameObject;
    }

    
}
