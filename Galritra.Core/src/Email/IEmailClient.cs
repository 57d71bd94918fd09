/*
 * SMTP email sender: Configure takes server settings, then SendMail sends a message with optional
 * cc and bcc.
 */
namespace Galritra.Core.Email
{
    public interface IEmailClient
    {
        void Configure(string smtpServer, int smtpPort, string smtpUsername, string smtpPassword);
        void SendMail(string from, string to, string cc, string bcc, string subject, string body);
    }
}
