/*
 * The four moves CStatePlay maps the arrow keys to for the car.
 */
namespace GameJamA.Frogger
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}
