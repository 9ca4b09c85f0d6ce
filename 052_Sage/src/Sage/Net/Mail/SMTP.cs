/*
 * Copies host, port, SSL and credential choices from an SMTPSettings object onto an SmtpClient.
 */
using System.Net;
using System.Net.Mail;

namespace Sage.Net.Mail
{
	public class SMTPSettings
	{
		public string HostName { get; set; } = "outbound.example";
		public int    Port     { get; set; } = 25;

		public bool   EnableSsl              { get; set; }
        public bool   UseDefaultCredentials  { get; set; }
        public string UserName      { get; set; }
		public string Password      { get; set; }
	}

	public static class SMTP_Extensions
	{
		public static void ApplySettings(this SmtpClient client, SMTPSettings settings)
		{
			client.Host      = settings.HostName;
			client.Port      = settings.Port;
			client.EnableSsl = settings.EnableSsl;
            // When default credentials are chosen, UserName and Password are ignored.
            if (settings.UseDefaultCredentials)
            {
                client.UseDefaultCredentials = settings.UseDefaultCredentials;
                return;
            }
            // An empty UserName leaves the client's existing Credentials untouched.
            if (!string.IsNullOrEmpty(settings.UserName))
			{
			    client.Credentials = new NetworkCredential(settings.UserName, settings.Password);
			}
		}
	}
}
