namespace EXEPlugClass.Units
{
    /// <summary>
    /// The EXEPlugClass unit's class; the unit has no initialization code.
    /// </summary>
    public static class EXEPlugClass
    {
    }
}
