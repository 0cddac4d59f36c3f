/*
 * Marker tile of type Empty; Tile.Empty creates it without placing it in the grid.
 */
using Assets.Scripts.Enumerators;

public class TileEmpty : Tile
{
    public TileEmpty()
    {
    }

    public override TileType Type
    {
        get { return TileType.Empty; }
    }
}
