/// <summary>
/// Two menu states: the welcome screen or level select.
/// </summary>
public enum MenuState {
    WelcomeScreen,
    LevelSelect,
}
