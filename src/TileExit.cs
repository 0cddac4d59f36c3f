/*
 * Exit tile that adds only its type, so it keeps default Tile behaviour and blocks movement.
 */
using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Models;

public class TileExit : Tile
{
    public TileExit()
    {

    }

    public override TileType Type
    {
        get { return TileType.Exit; }
    }
}
