/*
 * One log record held entirely as strings: level, date, device, message and exception text.
 */
namespace Selrerix.Hunt.Api.Models
{
    public class LogEntry
    {
        public string LogLevel { get; set; }
        public string Date { get; set; }
        public string Device { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
    }
}
