namespace Sage.Asynchronous
{
    /// <summary>
    /// A task the cloud login service reports as still pending for a login; callers only count them.
    /// </summary>
    public class ExternalTask
    {
    }
}
