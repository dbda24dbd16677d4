namespace Framework
{
    /// <summary>
    /// The application's manager of its licence, held by the application context. The program's start creates it and
    /// asks it for the licence check, which stays in force.
    /// </summary>
    public sealed partial class AppManager
    {
    }
}
