namespace NorveTor.SharedBetweenClientAndServer_v1
{
    /// <summary>
    /// What a call through IWebAPI gives back: whether it succeeded, the response body, and the
    /// error text when it did not.
    /// </summary>
    public class Result<T>
    {
        public bool Success { get; set; }
        public T Value { get; set; }
        public string Message { get; set; }
    }
}
