/*
 * Navigation parameter identifying which chat leads notification report to open.
 */
namespace Selrerix.Hunt.Models;

public class ChatLeadsReportViewRequest
{
    public Guid ChatLeadsNotificationId { get; set; }
}
