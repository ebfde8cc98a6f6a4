/*
 * Declares a network event callback taking a sender and NetEventArgs.
 */
namespace FlyTcpFramework
{
	public delegate void NetEvent(object sender, NetEventArgs e);
}
