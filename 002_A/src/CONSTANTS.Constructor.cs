public partial class CONSTANTS
{
    /// <summary>
    /// Takes no arguments and runs no setup of its own.
    /// </summary>
    public CONSTANTS()
    {
    }
}
