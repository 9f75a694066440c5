namespace GameJamA.Frogger
{
    /// <summary>
    /// What a cell of FroggerWorld holds.
    /// </summary>
    public enum SpaceType
    {
        Safe,
        Water,
        Log,
        Grass,
        Road
    }
}
