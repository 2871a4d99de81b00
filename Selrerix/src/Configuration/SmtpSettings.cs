/*
 * Immutable SMTP connection details, set only by the constructor and not validated.
 */
namespace Selrerix.Configuration
{
    public class SmtpSettings
    {
        public string Host { get; }
        public int Port { get; }
        public string UserName { get; }
        public string Password { get; }

        public SmtpSettings(string host, int port, string userName, string password)
        {
            Host = host;
            Port = port;
            UserName = userName;
            Password = password;
        }
    }
}
