/*
 * Holds scene names as string constants; the MainMenu and LevelEditorScene constants hold values
 * that differ from their identifiers.
 */
namespace Assets.Scripts.SceneManagement {
    public static class SceneNames {
        public const string LoadingScene = "LoadingScene";
        public const string GameplayScene = "GameplayScene";
        public const string MainMenu = "MainMenuMobile";
        public const string SplashScene = "SplashScene";
        public const string IntroScene = "IntroScene";
        public const string LevelEditorScene = "LevelEditor";
    }
}
