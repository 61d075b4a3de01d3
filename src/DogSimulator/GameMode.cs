/*
 * The two modes a GameManager is given: adventure in level scenes, free in free roam.
 */
namespace DogSimulator
{
    public enum GameMode
    {
        AdventureMode,
        FreeMode
    }
}
