using Assets.Scripts.Enumerators;
using Assets.Scripts.Extensions;

namespace Assets.Scripts.GameStateScripts
{
    /// <summary>
    /// Serves as an enumerator that is easily extendable.
    /// </summary>
    public class Direction
    {
        /// <summary>
        /// Directions are compared by reference, so only these static instances match in Opposite,
        /// Orientation and ToString.
        /// </summary>
        public static readonly Direction Left = new Direction();
        public static readonly Direction Right = new Direction();
        public static readonly Direction Up = new Direction();
        public static readonly Direction Down = new Direction();
        /// <summary>
        /// Tap is not part of All.
        /// </summary>
        public static readonly Direction Tap = new Direction();

        /// <summary>
        /// An array of all available Directions.
        /// </summary>
        public static readonly Direction[] All = new[] { Up, Right, Down, Left };

        /// <summary>
        /// Returns this Direction's opposite Direction.
        /// </summary>
        public Direction Opposite
        {
            // Anything other than Right, Left or Down falls through to Down, including Tap.
            get
            {
                if (this == Right)
                {
                    return Left;
                }
                if (this == Left)
                {
                    return Right;
                }
                if (this == Down)
                {
                    return Up;
                }
                return Down;
            }
        }

        /// <summary>
        /// Return the orientation of this Direction - Horizontal (Left or Right) or Vertical (Up or Down).
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                Orientation orientation;

                // Any direction other than Left or Right, including Tap, counts as Vertical.
                if (this == Left || this == Right)
                {
                    orientation = Orientation.Horizontal;
                }
                else
                {
                    orientation = Orientation.Vertical;
                }
                return orientation;
            }
        }

        /// <summary>
        /// Returns index of this direction within all directions.
        /// </summary>
        public int DirectionIndex
        {
            // Follows the order of All: Up 0, Right 1, Down 2, Left 3.
            get { return All.IndexOf(this); }
        }

        /// <summary>
        /// Returns string representation of this direction's enum value name.
        /// </summary>
        public override string ToString()
        {
            string result;

            // Any instance other than the four moves reports "Tap".
            if (this == Right)
            {
                result = "Right";
            }
            else if (this == Left)
            {
                result = "Left";
            }
            else if (this == Down)
            {
                result = "Down";
            }
            else if (this == Up)
            {
                result = "Up";
            }
            else
            {
                result = "Tap";
            }

            return result;
        }

        /// <summary>
        /// Get the Direction from a string.
        /// </summary>
        /// <param name="dir">String representation of the direction.</param>
        /// <returns>The Direction represented by that string. Or null, if no matching value is found.</returns>
        public static Direction FromString(string dir)
        {
            // Matching is exact and case-sensitive, e.g. "left" returns null. A null argument also
            // returns null.
            if (Left.ToString().Equals(dir))
            {
                return Left;
            }

            if (Right.ToString().Equals(dir))
            {
                return Right;
            }

            if (Up.ToString().Equals(dir))
            {
                return Up;
            }

            if (Down.ToString().Equals(dir))
            {
                return Down;
            }

            if (Tap.ToString().Equals(dir))
            {
                return Tap;
            }

            return null;
        }
    }
}
