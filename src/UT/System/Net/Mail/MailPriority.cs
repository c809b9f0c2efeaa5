/*
 * Three mail priority levels; Normal is first, so it is the default.
 */
namespace UT.System.Net.Mail
{
	public enum MailPriority
	{
		Normal,
		Low,
		High
	}
}
