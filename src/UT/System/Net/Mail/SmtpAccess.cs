/*
 * Three SMTP access levels, from None up to ConnectToUnrestrictedPort.
 */
namespace UT.System.Net.Mail
{
	public enum SmtpAccess
	{
		None = 0,
		Connect = 1,
		ConnectToUnrestrictedPort = 2
	}
}
