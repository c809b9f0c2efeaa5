/*
 * Callback signature for a finished asynchronous send, carrying its completion arguments.
 */
using System.ComponentModel;

namespace UT.System.Net.Mail
{
	public delegate void SendCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
