namespace Assets.Scripts.Enumerators {
    /// <summary>
    /// Empty is zero, so a default TileType means empty space. FloatingPlayer is separate from
    /// Player, so checks for Player alone never match it.
    /// </summary>
    public enum TileType {
    Empty,    //Empty space on the board.
    Exit,     //A special board cell with a static tile (no animations) where a robot should stop to finish a level.
    Player,   //A regular player tile represeting the robot.
    FloatingPlayer,
    Wall,     //A 1x1 regular wall.
    Box,      //A regular box which can be grabbed.
    OneWayBox,  //A box which can be pulled only with any move, resting in the same position.
    TaxiBox,    //A box which teleports the robot.
    TankBox,    //A box which can pull the robot when grabbed (moved with any move).
    MagneticBox, //A box which pulls closest object ('Box' object) when grabbed (moved with any move).
    HandBreakerBox, //A box which transmits the directionless 'break hand' impact.
    HandBreakerActiveBox //A box which is affected by hand breaker transfer.
    }
}
