/*
 * Keeps an in-memory cache of chats keyed by id, backed by a local database table and refreshed
 * from the web API, and publishes messenger events whenever chat data changes. Reads go through
 * GetChats and GetChat, which ask ShouldReloadAllChatsData or ShouldReloadChatData whether to hit
 * the server. Server results then pass through UpdateChats, which replaces the whole cache and
 * table, or UpdateChat, which merges one chat. Login triggers a full reload, logout clears cache
 * and table, and chat push notifications refetch the affected chat. Setting CurrentChat dismisses
 * and suppresses notifications for the open chat.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;
using System.Collections.Concurrent;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatFile = Selrerix.Hunt.Api.Models.Chats.ChatFile;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;
using Question = Selrerix.Hunt.Api.Models.Chats.Question;

namespace Selrerix.Hunt.Services;

public class ChatService : IChatService
{
    /// <summary>
    /// Minimum age of the last full list load before DataReadMode.Auto fetches the chat list again
    /// in GetChats.
    /// </summary>
    private static readonly TimeSpan ChatDataReloadInterval = TimeSpan.FromMinutes(5);

    private readonly IAuthenticationService _authenticationService;
    private readonly IAccountService _accountService;
    private readonly INotificationService _notificationService;
    private readonly IWebApiService _webApiService;
    private readonly ISettingsService _settingsService;
    private readonly IDatabaseService _databaseService;
    private readonly IConfigurationService _configurationService;
    private readonly IMvxMessenger _messenger;
    private readonly ILogger _logger;

    /// <summary>
    /// The tokens are held in fields so the messenger subscriptions stay alive; MvvmCross drops a
    /// subscription once its token is collected.
    /// </summary>
    private readonly MvxSubscriptionToken _loggedInEventToken;
    private readonly MvxSubscriptionToken _loggedOutEventToken;
    private readonly MvxSubscriptionToken _pushNotificationReceivedEventToken;

    /// <summary>
    /// Cache keyed by chat id. SetAllChats swaps in a whole new dictionary, while UpdateChat adds
    /// to the current one in place.
    /// </summary>
    private IDictionary<int, Chat> _allChats = new ConcurrentDictionary<int, Chat>();
    private Chat _currentChat;
    /// <summary>
    /// Time of the last successful full list load. It is null until the first load, which the Auto
    /// check treats as DateTime.MinValue so that the first Auto read reloads.
    /// </summary>
    private DateTime? _lastUpdateTime;
    private bool _isReloading = false;
    /// <summary>
    /// Shared by UpdateChatsInStorage and UpdateChatInStorage, so a ReplaceAll of the chat table
    /// and a single-chat InsertOrUpdate go through the same lock.
    /// </summary>
    private readonly SemaphoreLocker _chatsUpdateLocker = new SemaphoreLocker();
    private readonly TaskQueue _markChatAsViewedQueue = new TaskQueue();

    /// <summary>
    /// Subfolder under the storage cache path. GetChatFolderPath adds one folder per chat id
    /// beneath it.
    /// </summary>
    private const string ChatFilesDirectory = "ChatFiles";

    public ChatService(IAuthenticationService authenticationService,
                       IAccountService accountService,
                       INotificationService notificationService,
                       IWebApiService webApiService,
                       ISettingsService settingsService,
                       IDatabaseService databaseService,
                       IConfigurationService configurationService,
                       IMvxMessenger messenger,
                       ILogger<ChatService> logger)
    {
        _authenticationService = authenticationService;
        _accountService = accountService;
        _notificationService = notificationService;
        _webApiService = webApiService;
        _settingsService = settingsService;
        _databaseService = databaseService;
        _configurationService = configurationService;
        _messenger = messenger;
        _logger = logger;

        // Login and push handlers run on the main thread and the logout handler on a thread pool
        // thread; each only starts async work.
        _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
        _loggedOutEventToken = _messenger.SubscribeOnThreadPoolThread<LoggedOutEvent>(OnUserLoggedOut);
        _pushNotificationReceivedEventToken = _messenger.SubscribeOnMainThread<PushNotificationReceivedEvent>(OnPushNotificationReceived);
    }

    #region IChatService
    public bool IsReloading => _isReloading;

    public Chat CurrentChat
    {
        get { return _currentChat; }

        set
        {
            // The previous id is captured before the field is overwritten so the close can be
            // reported for it. Assigning a chat runs only the open handling; the close handling
            // runs only when null replaces a chat.
            int? oldValue = _currentChat?.Id;
            _currentChat = value;
            if (value != null)
                HandleChatOpened(_currentChat.Id);
            else if (oldValue.HasValue)
                HandleChatClosed(oldValue.Value);
        }
    }

    /// <inheritdoc />
    public IList<Chat> GetCachedChats()
    {
        // Returns a snapshot copy of the cached values without contacting the server.
        return _allChats.Values.ToList();
    }

    public async Task<IList<Chat>> GetChats(DataReadMode readMode)
    {
        // Starts from the cache. If a reload happens, this sequence is replaced by the freshly
        // built list.
        IEnumerable<Chat> chats = _allChats.Select(x => x.Value);

        // Example: in Auto mode with the last load 3 minutes ago the cache is returned, but 6
        // minutes ago triggers a fetch.
        if (ShouldReloadAllChatsData(readMode))
        {
            IList<Api.Models.Chats.Chat> serverChats = await _webApiService.GetChats();
            // UpdateChats rebuilds the cache from this list, so chats missing from the server
            // response drop out of the cache.
            chats = await UpdateChats(serverChats);
        }

        return chats.ToList();
    }

    public async Task<Chat> GetChat(int id, DataReadMode readMode)
    {
        // chat stays null when the id is not cached.
        _allChats.TryGetValue(id, out Chat chat);

        // A cache miss refetches even in Cache mode, and Auto and Remote always refetch a single
        // chat.
        if (ShouldReloadChatData(chat, readMode))
        {
            Api.Models.Chats.Chat serverChat = await _webApiService.GetChat(id);
            // UpdateChat returns null if the server returns no chat.
            chat = await UpdateChat(serverChat);
        }

        return chat;
    }

    public async Task<Chat> FindChat(int? huntId = null, int? territoryId = null, string? bookingId = null, int? outfitterId = null)
    {
        // Checked before any API call is made.
        if (!_authenticationService.IsLoggedIn)
            throw new UnauthorizedException("User must be logged in");

        FindChatRequest request = new FindChatRequest
        {
            HuntId = huntId,
            TerritoryId = territoryId,
            OutfitterId = outfitterId,
            BookingId = bookingId
        };

        FindChatResponse response = null;

        // The outfitter role wins when the user holds both roles. With neither role no request is
        // sent, response stays null and the method returns null.
        if (_accountService.CurrentUserRoles.ContainsOutfitterRole())
            response = await _webApiService.FindOutfitterChat(request);
        else if (_accountService.CurrentUserRoles.ContainsHunterRole())
            response = await _webApiService.FindHunterChat(request);

        int? chatId = response?.Id;
        // The found chat is fetched in Remote mode so the cached copy is current before it is
        // returned.
        return chatId != null ? await GetChat(chatId.Value, DataReadMode.Remote) : null;
    }

    public async Task<ChatMessage> SendMessage(int chatId, string message, FileUploadResult file = null)
    {
        ChatNewMessage newMessage = new ChatNewMessage(message);
        if (file != null)
            newMessage.Files = new[] { new ChatFile(file) };

        Api.Models.Chats.ChatMessage fullServerMessage = await _webApiService.SendMessage(chatId, newMessage);

        // The chat id comes from the server response. Cache mode still falls back to a server
        // fetch if that chat is not cached yet.
        Chat chat = await GetChat(fullServerMessage.ChatId, DataReadMode.Cache);

        ChatMessage chatMessage = chat.MessageSent(fullServerMessage);
        await UpdateChatInStorage(chat);

        // The data-updated event is published before the message-sent event.
        _messenger.Publish(new ChatDataUpdatedEvent(this, chat));
        _messenger.Publish(new ChatMessageSentEvent(this, chat, chatMessage));

        return chatMessage;
    }

    public async Task MarkChatAsViewed(int id)
    {
        // The body runs through _markChatAsViewedQueue rather than directly.
        await _markChatAsViewedQueue.Enqueue(
            async () =>
            {
                Chat chat = await GetChat(id, DataReadMode.Cache);
                // The server call is skipped when nothing is unread. The check runs inside the
                // queued body, so a later call sees a count already reset by an earlier one.
                if (chat.NewMessagesCount == 0)
                    return;

                // The server is updated before the local chat, so a failing server call leaves the
                // local unread count and storage untouched.
                await _webApiService.MarkChatAsViewed(id);
                chat.MarkAsViewed();

                await UpdateChatInStorage(chat);

                _messenger.Publish(new ChatDataUpdatedEvent(this, chat));
            }
        );
    }

    public async Task DownloadFile(ChatFile file, string filePath)
    {
        // Both streams are disposed by the using blocks, also when the copy throws.
        using (Stream downloadStream = await _webApiService.DownloadChatFile(file.OriginalUri))
        {
            using (FileStream fileStream = File.OpenWrite(filePath))
            {
                downloadStream.CopyTo(fileStream);
            }
        }
    }

    public async Task<FileUploadResult> UploadFile(NamedFile file)
    {
        // The finally block disposes this stream on every exit, including the size check and the
        // upload error throws.
        Stream fileStream = await file.OpenRead();
        try
        {
            // The limit is 20,000,000 bytes in decimal units. Reading Length needs a stream that
            // reports its size.
            const long maxFileSize = 20000000;  // 20 MB
            if (fileStream.Length > maxFileSize)
                throw new DomainViolationException("File upload failed", $"File is too large. Max file size is {FileSizeFormatter.FormatSize(maxFileSize)}");

            // A single file is uploaded, and only the first result is looked at.
            FileUploadResult[] uploadResults = await _webApiService.UploadChatFiles(new[] { Tuple.Create(file.Name, fileStream) });
            FileUploadResult uploadResult = uploadResults.FirstOrDefault();
            // A missing result or any non-blank Error fails the upload. For example, an error
            // containing "file type is not allowed" in any letter case gets the list of supported
            // types appended.
            if (uploadResult == null || !string.IsNullOrWhiteSpace(uploadResult.Error))
            {
                string error = uploadResult?.Error ?? "File upload failed";
                if (error.Contains("File type is not allowed", StringComparison.InvariantCultureIgnoreCase))
                    error += Environment.NewLine + "Supported file types: JPEG, GIF, PNG, TIFF, Word, Excel, PowerPoint, PDF";
                throw new DomainViolationException("File upload failed", error);
            }

            return uploadResult;
        }
        finally
        {
            fileStream?.Dispose();
        }
    }

    public string GetChatFolderPath(int chatId)
    {
        // Example: chat 42 maps to StorageCacheFolderPath/ChatFiles/42. CreateDirectory does
        // nothing if the folder exists, so every path lookup also makes sure the folder exists.
        string folderPath = Path.Combine(_configurationService.StorageCacheFolderPath, ChatFilesDirectory, chatId.ToString());
        Directory.CreateDirectory(folderPath);
        return folderPath;
    }

    public string GetChatFilePath(int chatId, int messageId, string fileName)
    {
        string directoryPath = GetChatFolderPath(chatId);
        // The message id prefix keeps same-named attachments of different messages apart: message
        // 7 with "a.pdf" becomes "7_a.pdf".
        string filePath = Path.Combine(directoryPath, $"{messageId}_{fileName}");
        return filePath;
    }

    public bool ChatFileExists(string filePath)
    {
        return File.Exists(filePath);
    }

    public IList<string> GetChatFiles(int chatId)
    {
        // An uncached chat returns an empty list and leaves its folder on disk untouched.
        if (!_allChats.TryGetValue(chatId, out Chat chat))
            return new List<string>();

        IList<string> cachedFiles = Directory.GetFiles(GetChatFolderPath(chatId)).ToList();

        // The expected paths are built with GetChatFilePath, the same Path.Combine scheme used for
        // the folder listing, because the HashSet compares exact strings.
        var chatActualFiles = chat
                              .Messages
                              .SelectMany(x => x.Files
                                               .Select(y => new { MessageId = x.Id, FileName = y.Name }))
                              .Select(x => GetChatFilePath(chat.Id, x.MessageId, x.FileName))
                              .ToHashSet();

        (List<string> filesToCache, List<string> filesToDelete) = cachedFiles.Split(fp => chatActualFiles.Contains(fp));

        // Files on disk that no longer match any message attachment are deleted.
        foreach (string fileToDelete in filesToDelete)
            File.Delete(fileToDelete);

        return filesToCache;
    }

    public async Task<Chat> AskOutfitter(string message, int? huntId = null, int? territoryId = null, string bookingId = null, int? outfitterId = null)
    {
        // Only the HuntId and TerritoryId pair is rejected; every other combination of ids is sent
        // as given.
        if (huntId.HasValue && territoryId.HasValue)
            throw new ArgumentException("You can't use both HuntId and TerritoryId");

        var question = new Question
        {
            Message = message,
            HuntId = huntId,
            TerritoryId = territoryId,
            OutfitterId = outfitterId,
            BookingId = bookingId
        };

        Api.Models.Chats.Chat serverChat = await _webApiService.AskOutfitter(question);
        Chat chat = await UpdateChat(serverChat);

        // The last message is taken as the question just sent. No event is published when the
        // returned chat has no messages.
        if (!chat.Messages.IsEmpty())
            _messenger.Publish(new ChatMessageSentEvent(this, chat, chat.LastMessage));

        return chat;
    }

    public async Task<Chat> AskHunter(string message, string bookingId)
    {
        var question = new Question
        {
            Message = message,
            BookingId = bookingId
        };

        Api.Models.Chats.Chat serverChat = await _webApiService.AskHunter(question);
        Chat chat = await UpdateChat(serverChat);

        if (!chat.Messages.IsEmpty())
            _messenger.Publish(new ChatMessageSentEvent(this, chat, chat.LastMessage));

        return chat;
    }

    public async Task<GetChatsWithLeadsResponse> GetChatsWithLeads(int pageIndex, int pageSize, Guid chatLeadsNotificationId)
    {
        var request = new Commands.Chats.User.GetChatsWithLeadsRequest {
            ChatLeadsNotificationId = chatLeadsNotificationId
        };

        return await _webApiService.GetChatsWithLeads(request);
    }

    public async Task ReportChatLeads(IList<Commands.Chats.Outfitter.ReportChatLeadsRequest.ChatLeadDecisionDto> decisions, Guid chatLeadsNotificationId)
    {
        var request = new Commands.Chats.Outfitter.ReportChatLeadsRequest {
            Decisions = decisions,
            ChatLeadsNotificationId = chatLeadsNotificationId
        };

        await _webApiService.ReportChatLeads(request);
        // Published only after the server call completes without throwing.
        _messenger.Publish(new ChatLeadsUpdatedEvent(this));
    }
    #endregion

    private bool ShouldReloadAllChatsData(DataReadMode readMode)
    {
        switch (readMode)
        {
            case DataReadMode.Cache:
                return false;
            case DataReadMode.Auto:
                // DateTime.Now is local time. A null _lastUpdateTime becomes MinValue, which makes
                // the span far larger than five minutes.
                return DateTime.Now.Subtract(_lastUpdateTime ?? DateTime.MinValue) >= ChatDataReloadInterval;
            case DataReadMode.Remote:
                return true;
            default:
                // Reached only for enum values outside the three handled cases.
                throw new ArgumentOutOfRangeException($"Unknown {nameof(DataReadMode)}: {readMode}");
        }
    }

    private bool ShouldReloadChatData(Chat chat, DataReadMode readMode)
    {
        // A chat that is not cached is always fetched, whatever the mode.
        if (chat == null)
            return true;

        switch (readMode)
        {
            case DataReadMode.Cache:
                return false;
            case DataReadMode.Auto:
                return true;
            case DataReadMode.Remote:
                return true;
            default:
                throw new ArgumentOutOfRangeException($"Unknown {nameof(DataReadMode)}: {readMode}");
        }
    }

    private void HandleChatOpened(int chatId)
    {
        _notificationService.DismissChatNotifications(chatId);
        // The rule is keyed "chat_{id}" so HandleChatClosed can remove it. The predicate returns
        // false, hiding the notification, only for new-message notifications whose payload names
        // this chat. Example with chat 42 open: a new message in 42 is hidden, and one in 43 is
        // shown.
        _notificationService.AddNotificationShowRule($"chat_{chatId}", notification =>
        {
            if (notification.Type != PushNotificationType.ChatNewMessage)
                return true;

            ChatPayload payload = notification.GetChatPayload();
            if (payload == null)
                return true;

            return (payload.ChatId != chatId);
        });

        _messenger.Publish(new ChatOpenedEvent(this, chatId));
    }

    private void HandleChatClosed(int chatId)
    {
        _notificationService.RemoveNotificationShowRule($"chat_{chatId}");
        _messenger.Publish(new ChatClosedEvent(this, chatId));
    }

    private async Task HandleNotificationReceived(PushNotificationType type, int chatId)
    {
        // The chat is refetched for any chat notification type, but only ChatNewMessage publishes
        // the received event.
        Chat chat = await GetChat(chatId, DataReadMode.Remote);
        if ((chat != null) && type == PushNotificationType.ChatNewMessage)
            _messenger.Publish(new ChatMessageReceivedEvent(this, chat));
    }

    private async Task ReloadChats()
    {
        // The flag and the start event are set before the request so listeners can show progress.
        _isReloading = true;
        _messenger.Publish(new ChatsReloadEvent(this, true));
        try
        {
            await GetChats(DataReadMode.Remote);
            _isReloading = false;
            _messenger.Publish(new ChatsReloadEvent(this, false));
        }
        catch (Exception ex)
        {
            // SelrerixException is logged at Debug and any other exception at Warning. The end
            // event carries the exception, and nothing is rethrown, so ReloadChats completes
            // normally.
            if (ex is SelrerixException)
                _logger.LogDebug(ex, "Chats reload error");
            else
                _logger.LogWarning(ex, "Chats reload error");

            _isReloading = false;
            _messenger.Publish(new ChatsReloadEvent(this, false, ex));
        }
        finally
        {
            _isReloading = false;
        }
    }

    private void SetAllChats(IEnumerable<Chat> chats = null)
    {
        // ToDictionary throws on duplicate chat ids. The new dictionary replaces the field
        // reference, so code still enumerating the old one keeps seeing the old chats.
        var items = chats.GetNotNull().ToDictionary(c => c.Id);
        _allChats = new ConcurrentDictionary<int, Chat>(items);
    }

    private async Task<IEnumerable<Chat>> UpdateChats(IEnumerable<Api.Models.Chats.Chat> sourceChats)
    {
        // Steps run in order: convert, write storage, replace cache, stamp time, publish. A
        // failure before the timestamp leaves Auto mode still due for a reload.
        var chats = sourceChats.Select(serverChat => new Chat(serverChat)).ToList();

        await UpdateChatsInStorage(chats);

        SetAllChats(chats);
        _lastUpdateTime = DateTime.Now;

        _messenger.Publish(new ChatDataUpdatedEvent(this));

        return chats;
    }

    private async Task<Chat> UpdateChat(Api.Models.Chats.Chat sourceChat)
    {
        if (sourceChat == null)
            return null;

        // An existing chat is updated in place, so references to it held elsewhere see the new
        // data.
        bool chatExists = _allChats.TryGetValue(sourceChat.Id, out Chat destinationChat);
        if (chatExists)
        {
            destinationChat.Update(sourceChat);
        }
        else
        {
            destinationChat = new Chat(sourceChat);
            _allChats.Add(destinationChat.Id, destinationChat);
        }

        await UpdateChatInStorage(destinationChat);

        // The event carries the chat only when an existing chat was updated; for a newly added
        // chat it carries null.
        _messenger.Publish(new ChatDataUpdatedEvent(this, chatExists ? destinationChat : null));

        return destinationChat;
    }

    private async Task<IEnumerable<Chat>> GetChatsFromStorage()
    {
        IEnumerable<ChatUnit> chatUnits = await _databaseService.Chats.All();

        return chatUnits?.Select(x => x.ToModel());
    }

    private async Task UpdateChatsInStorage(IEnumerable<Chat> chats)
    {
        await _chatsUpdateLocker.LockAsync(async () =>
        {
            IEnumerable<ChatUnit> chatUnits = chats.GetNotNull().Select(c => c.ToUnit());
            await _databaseService.Chats.ReplaceAll(chatUnits);
        });
    }

    private async Task UpdateChatInStorage(Chat chat)
    {
        await _chatsUpdateLocker.LockAsync(async () =>
        {
            await _databaseService.Chats.InsertOrUpdate(chat.ToUnit());
        });
    }

    private async Task ClearCache()
    {
        // The database table is emptied first, then the in-memory cache, and then listeners are
        // told.
        await _databaseService.Chats.DeleteAll();
        _allChats.Clear();
        _messenger.Publish(new ChatDataUpdatedEvent(this));
    }

    private void OnUserLoggedIn(LoggedInEvent ev)
    {
        // Not awaited; the returned task is passed to HandleException.
        ReloadChats().HandleException();
    }

    private void OnUserLoggedOut(LoggedOutEvent ev)
    {
        ClearCache().HandleException();
    }

    private void OnPushNotificationReceived(PushNotificationReceivedEvent ev)
    {
        PushNotification notification = ev.Notification;
        // Only notifications in the Chat group that carry a chat payload lead to a refetch.
        if (notification.Group == PushNotificationGroup.Chat)
        {
            ChatPayload payload = notification.GetChatPayload();
            if (payload != null)
                HandleNotificationReceived(ev.Notification.Type, payload.ChatId).HandleException();
        }
    }
}
