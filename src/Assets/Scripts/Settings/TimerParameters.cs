/*
 * Holds the recovery timer period as an integer count of seconds.
 */
namespace Assets.Scripts.Settings {
    public static class TimerParameters {
        public const int RecoveryTimerSecond = 300; //5 min
    }
}
