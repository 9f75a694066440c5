namespace Engine.Sound
{
    /// <summary>
    /// Names one playing of a sound; CSoundManager hands out a new one for each PlaySound.
    /// </summary>
    public class CSoundID
    {
    }
}
