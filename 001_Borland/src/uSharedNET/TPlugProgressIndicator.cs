namespace uSharedNET
{
    /// <summary>
    /// The host's progress callback: a position from 0 to 100 and a status text.
    /// </summary>
    public delegate void TPlugProgressIndicator(int Position, string Status);
}
