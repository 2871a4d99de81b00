/*
 * Chat contract: cached and fetched chat lists, reading one chat or finding it by hunt, territory,
 * booking or outfitter, and sending messages with an optional file. It also covers local paths and
 * existence checks for chat attachments, opening chats with an outfitter or a hunter, and chat
 * lead reports. UploadFile returns a FileUploadResult of the type SendMessage accepts.
 */
using Selrerix.Hunt.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Mobile.Services;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.Services;

/// <summary>
/// The aliases above make Chat and ChatMessage resolve to the Models types rather than types from
/// the imported command namespaces.
/// </summary>
public interface IChatService
{
    bool IsReloading { get; }
    Chat CurrentChat { get; set; }

    /// <summary>
    /// Synchronous, unlike GetChats, which takes a DataReadMode and returns a Task.
    /// </summary>
    IList<Chat> GetCachedChats();

    Task<IList<Chat>> GetChats(DataReadMode readMode);

    Task<Chat> GetChat(int id, DataReadMode readMode);

    Task<Chat> FindChat(int? huntId = null, int? territoryId = null, string bookingId = null, int? outfitterId = null);

    Task<ChatMessage> SendMessage(int chatId, string message, FileUploadResult file = null);

    Task MarkChatAsViewed(int chatId);

    Task DownloadFile(ChatFile file, string filePath);

    Task<FileUploadResult> UploadFile(NamedFile file);

    string GetChatFolderPath(int chatId);

    string GetChatFilePath(int chatId, int messageId, string fileName);

    bool ChatFileExists(string filePath);
        
    IList<string> GetChatFiles(int chatId);

    Task<Chat> AskOutfitter(string message, int? huntId = null, int? territoryId = null, string bookingId = null, int? outfitterId = null);

    Task<Chat> AskHunter(string message, string bookingId);

    Task<GetChatsWithLeadsResponse> GetChatsWithLeads(int pageIndex, int pageSize, System.Guid chatLeadsNotificationId);

    Task ReportChatLeads(IList<ReportChatLeadsRequest.ChatLeadDecisionDto> decisions, System.Guid chatLeadsNotificationId);
}
