using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

/// <summary>
/// The program's Twilio (SendGrid) e-mail: the settings kept in TwilioSettings.xml, a message,
/// and Send, which hands the message to the Twilio SendGrid SMTP relay with the account's API key.
/// </summary>
public static class Twilio
{
    /// <summary>
    /// The relay. The user name is fixed; the API key is the password.
    /// </summary>
    public static string SmtpHost = "smtp.sendgrid.net";
    public static int SmtpPort = 587;
    public static bool SmtpUseSsl = true;
    private const string SmtpUserName = "apikey";

    /// <summary>
    /// Sender name and address, the verified sender identity and API key, and whether the sender gets a blind copy.
    /// </summary>
    public class Configuration
    {
        public string Name { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string SenderIdentity { get; set; } = string.Empty;
        public string ApiKey { get; set; } = string.Empty;
        public bool IncludeSenderInBCC { get; set; }

        public static string Serialize(Configuration configuration)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, configuration);
                return writer.ToString();
            }
        }

        /// <summary>
        /// An empty text gives the empty configuration.
        /// </summary>
        public static Configuration Deserialize(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return new Configuration();

            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            using (StringReader reader = new StringReader(xml))
            {
                return (Configuration)serializer.Deserialize(reader);
            }
        }
    }

    public class Address
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");

        public string Name { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;

        public static bool IsValidEmailAddress(string email)
        {
            return !string.IsNullOrWhiteSpace(email) && EmailPattern.IsMatch(email.Trim());
        }

        internal MailAddress ToMailAddress()
        {
            return string.IsNullOrEmpty(Name) ? new MailAddress(Email) : new MailAddress(Email, Name);
        }
    }

    public class Attachment
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }

        /// <summary>
        /// Reads the file now, so an unreadable file fails here.
        /// </summary>
        public static Attachment CreateFromFile(string path)
        {
            return new Attachment { FileName = Path.GetFileName(path), Content = File.ReadAllBytes(path) };
        }
    }

    public class Email
    {
        public Address From { get; set; }
        public List<Address> Tos { get; } = new List<Address>();
        public List<Address> CCs { get; } = new List<Address>();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        public bool IncludeSenderInBCC { get; set; }
        public bool Important { get; set; }
        public string Subject { get; set; } = string.Empty;
        public string HTMLBody { get; set; } = string.Empty;
        public string TextBody { get; set; } = string.Empty;
        /// <summary>
        /// A later time asks the relay to hold the message until then.
        /// </summary>
        public DateTime SendDate { get; set; }
    }

    /// <summary>
    /// Sends the message. A message without a From goes out from the sender identity.
    /// Returns true once the relay has taken it; a refusal throws.
    /// </summary>
    public static bool Send(string senderIdentity, string apiKey, Email email)
    {
        if (string.IsNullOrEmpty(senderIdentity) || string.IsNullOrEmpty(apiKey))
            throw new InvalidOperationException("The Twilio sender identity and API key are required to send e-mail.");

        Address from = (email.From == null || string.IsNullOrEmpty(email.From.Email))
            ? new Address { Email = senderIdentity }
            : email.From;

        using (MailMessage message = new MailMessage())
        {
            message.From = from.ToMailAddress();
            foreach (Address to in email.Tos)
                message.To.Add(to.ToMailAddress());
            foreach (Address cc in email.CCs)
                message.CC.Add(cc.ToMailAddress());
            if (email.IncludeSenderInBCC)
                message.Bcc.Add(from.ToMailAddress());

            message.Subject = email.Subject ?? string.Empty;
            if (!string.IsNullOrEmpty(email.HTMLBody))
            {
                message.Body = email.HTMLBody;
                message.IsBodyHtml = true;
            }
            else
            {
                message.Body = email.TextBody ?? string.Empty;
            }
            if (email.Important)
                message.Priority = MailPriority.High;
            if (email.SendDate > DateTime.Now)
            {
                long sendAt = (long)(email.SendDate.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                message.Headers.Add("X-SMTPAPI", "{\"send_at\": " + sendAt + "}");
            }
            foreach (Attachment attachment in email.Attachments)
                message.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(attachment.Content), attachment.FileName));

            using (SmtpClient client = new SmtpClient(SmtpHost, SmtpPort))
            {
                client.EnableSsl = SmtpUseSsl;
                client.Credentials = new NetworkCredential(SmtpUserName, apiKey);
                client.Send(message);
            }
        }
        return true;
    }
}
