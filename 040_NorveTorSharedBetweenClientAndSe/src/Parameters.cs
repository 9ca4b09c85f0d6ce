using System;

namespace NorveTor.SharedBetweenClientAndServer_v1
{
    /// <summary>
    /// Where the web API is and who calls it; the client sends the last five as request headers
    /// (the same fields as TestWebAPI.Parameters in Database Administration).
    /// </summary>
    public class Parameters
    {
        public string Protocol { get; set; } = "http";
        public string Host { get; set; }
        public ushort Port { get; set; } = 8080;
        public string CompanyName { get; set; }
        public Guid CorrelationId { get; set; } = Guid.NewGuid();
        public string Authorization { get; set; }
        public string ApiKey { get; set; }
        public string Email { get; set; }
    }
}
