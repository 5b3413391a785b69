namespace IDEPlugClass.Units
{
    /// <summary>
    /// The IDEPlugClass unit's class; the unit has no initialization code.
    /// </summary>
    public static class IDEPlugClass
    {
    }
}
