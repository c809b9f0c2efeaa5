/*
 * Two delivery formats, with SevenBit the default as the zero member.
 */
namespace UT.System.Net.Mail
{
	public enum SmtpDeliveryFormat
	{
		SevenBit,
		International
	}
}
