using UnityEngine;
using Xunit;

/// <summary>
/// The options' speed slider changes how long a move takes on screen: the player's scenes run in
/// this process so that the frames of one move can be counted.
/// </summary>
public class AnimationSpeedTests
{
    private static int FramesToArrive(Transform robot, Vector3 target)
    {
        var frames = 0;
        while (robot.position != target && frames < 600)
        {
            Engine.Step();
            frames++;
        }
        return frames;
    }

    [Fact]
    public void TheSpeedSliderChangesHowLongAMoveTakes()
    {
        InProcessPlayer.Start();
        InProcessPlayer.Do(PlayerSession.Then(PlayerSession.ToMainMenu, "click Room Airlock_1", "wait 3", "set AnimationSpeedSlider 1", "swipe up"));
        var robot = Program.Find("Player").transform;

        Program.Swipe("up");
        var fast = FramesToArrive(robot, new Vector3(1, 3, robot.position.z));
        Program.Run(60);
        Program.Execute("set AnimationSpeedSlider 0");
        Program.Execute("swipe right");
        Program.Swipe("right");
        var slow = FramesToArrive(robot, new Vector3(5, 3, robot.position.z));

        // Two cells at 12 cells a second doubled, then four cells at 12 halved: 5 and 40 frames,
        // the first of them in the frame that releases the swipe.
        Assert.InRange(fast, 4, 6);
        Assert.InRange(slow, 39, 41);
    }
}
