/*
 * The choices of control scheme; Mobile is the only one.
 */
namespace DogSimulator
{
    public enum ControlType
    {
        Mobile
    }
}
