/*
 * Reuses the generic file upload request without adding members.
 */
namespace Selrerix.Hunt.Commands.Chats.User;

public sealed class UploadChatFileRequest:UploadFileRequest
{
}
