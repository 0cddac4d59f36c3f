namespace Assets.Scripts.Enumerators {
    /// <summary>
    /// Members follow the order of one grab action: extend, grab, move, let go, return arm.
    /// </summary>
    public enum TileActionAnimationType {
        ArmExtend,       //robot animating his arm extending towards the target direction
        Grabbed,         //robot going into the grabbed state without actually moving
        Move,            //robot moving in the direction grabbed by his hand
        LetGo,           //robot animating letting go of his grabbed object
        ArmReturn        //robot animating returning his hand to the robot body
    }
}
