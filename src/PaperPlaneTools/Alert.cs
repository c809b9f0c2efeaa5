/*
 * Declares the Alert class in the PaperPlaneTools namespace, with no members.
 */
namespace PaperPlaneTools
{
	public class Alert
	{
	}
}
