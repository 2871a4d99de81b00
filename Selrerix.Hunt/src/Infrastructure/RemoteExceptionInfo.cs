/*
 * Error details from a remote failure: message, exception message and type, stack trace, error
 * list.
 */
using Selrerix;

namespace Selrerix.Hunt.Infrastructure
{
	public class RemoteExceptionInfo
	{
		public string Message { get; set; }

		public string ExceptionMessage { get; set; }

		public string ExceptionType { get; set; }

		public string StackTrace { get; set; }

		public string[] Errors { get; set; }
	}
}
