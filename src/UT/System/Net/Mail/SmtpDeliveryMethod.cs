/*
 * Network delivery or one of two pickup-directory options; Network is the default.
 */
namespace UT.System.Net.Mail
{
	public enum SmtpDeliveryMethod
	{
		Network,
		SpecifiedPickupDirectory,
		PickupDirectoryFromIis
	}
}
