/// <summary>
/// The screens a ScreenType value can name, from the home menu to level clear and level fail.
/// </summary>
public enum ScreenType
{
    Home,
    SinglePlayer,
    Multiplayer,
    Customize,
    Loading,
    LevelClear,
    LevelFail
}
