/*
 * Exception types whose messages come from the string resources; the connect failure type takes a
 * fixed resource message.
 */
using System;
using IXVEVAN.Properties;

namespace IXVEVAN.Exceptions
{
	public class CustomException : Exception
	{
		public CustomException(string msg)
			: base(msg)
		{
		}
	}

	public class DeviceConnectFailureException : CustomException
	{
		public DeviceConnectFailureException()
			: base(Resources.Exception_Message_DeviceConnectFailure)
		{
		}
	}
}
