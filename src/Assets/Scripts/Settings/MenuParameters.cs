/*
 * Menu timing constants: the initial camera wander delay and the menu view fade time.
 */
namespace Assets.Scripts.Settings {
    public static class MenuParameters {
        public const float InitialCameraWanderDelay = 2.5f;
        public const float MenuViewFadeTime = 0.25f;
    }
}
