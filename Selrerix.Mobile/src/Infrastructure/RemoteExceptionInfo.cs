/*
 * Shape of the JSON error body that WebApiServiceBase deserialises for 400, 404, 401 and 500
 * responses.
 */
namespace Selrerix.Mobile.Infrastructure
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
