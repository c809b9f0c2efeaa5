/*
 * Flag values for delivery notices; members combine bitwise, with None as zero.
 */
using System;

namespace UT.System.Net.Mail
{
	[Flags]
	public enum DeliveryNotificationOptions
	{
		None = 0,
		OnSuccess = 1,
		OnFailure = 2,
		Delay = 4,
		Never = 134217728
	}
}
