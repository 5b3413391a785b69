namespace uIDE.Units
{
    /// <summary>
    /// The uIDE unit's class, holding the unit's form variable.
    /// </summary>
    public static class uIDE
    {
        public static TIDEPlugIn IDEPlugIn;
    }
}
