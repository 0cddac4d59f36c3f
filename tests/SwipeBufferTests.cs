using Xunit;

/// <summary>
/// GameController keeps one swipe made during an animation and replays it when the animation ends;
/// a replayed swipe that does nothing gives the controls back. The player's scenes run in this
/// process so that a swipe can come while the arm is still moving.
/// </summary>
public class SwipeBufferTests
{
    [Fact]
    public void ASwipeDuringAnAnimationIsReplayedAfterIt()
    {
        InProcessPlayer.Start(p => p.LevelsDataManager.LevelsData[1].Unlocked = true);
        InProcessPlayer.Do(PlayerSession.IntoLevel("Airlock_2"));

        // A swipe across the box, made while the arm still reaches for it, does nothing when
        // replayed, and the controls come back: the next swipe pulls the box.
        Program.Swipe("right");
        Program.Swipe("up");
        Program.Run(60);
        InProcessPlayer.Do("swipe left");
        Assert.Contains("Box sprite=Box at (2, 3)", InProcessPlayer.Show("Other"));

        // A pull made while the arm reaches for the wall below is replayed after it.
        Program.Swipe("down");
        Program.Swipe("down");
        Program.Run(60);
        Assert.Contains("Player sprite=Robot at (1, 1)", InProcessPlayer.Show("Other"));
    }
}
