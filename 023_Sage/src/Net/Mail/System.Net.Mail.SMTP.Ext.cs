/*
 * Holds SMTP connection settings, defaulting to port 25 and a fixed relay host, and copies them
 * onto an SmtpClient.
 */
using System;

namespace Sage.Net.Mail
{
    public class SMTPSettings
    {
        public string HostName { get; set; } = "relay.mail.example";
        public int Port { get; set; } = 25;
        public bool EnableSsl { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
    }

    public static class SMTP_Extensions
    {
        /// <summary>
        /// Default credentials take priority when set. Otherwise a non-empty user name adds
        /// explicit credentials, and with neither, the client's existing credentials are left
        /// untouched.
        /// </summary>
        public static void ApplySettings(this System.Net.Mail.SmtpClient client, SMTPSettings settings)
        {
            client.Host = settings.HostName;
            client.Port = settings.Port;
            client.EnableSsl = settings.EnableSsl;

            if (settings.UseDefaultCredentials)
            {
                client.UseDefaultCredentials = settings.UseDefaultCredentials;
            }
            else if (!String.IsNullOrEmpty(settings.UserName))
            {
                client.Credentials = new System.Net.NetworkCredential(settings.UserName, settings.Password);
            }
        }
    }
}
