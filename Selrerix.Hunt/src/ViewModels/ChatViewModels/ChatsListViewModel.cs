/*
 * Chat list page that shows chats in Chats and uses ChatsPanel for the login, empty, error,
 * reloading and refreshing states. Data comes from two places: the service cache (GetCachedChats)
 * and service reads with a DataReadMode. Both feed the list overload of FilterChats, which wraps,
 * filters by SearchFilter, sorts newest first, sets the panel state and replaces Chats. Messenger
 * subscriptions set up in the constructor track login changes, cache updates and the service's
 * reloading flag. They are disposed only when the view is finishing. For a logged-in user,
 * Initialize shows cached chats first and then runs a silent server refresh, and app activation
 * repeats that refresh while the page is presented.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.ChatViewModels
{
  public class ChatsListViewModel : PageViewModel
  {
    /// <summary>
    /// The tokens keep the messenger subscriptions; ViewDestroy disposes them to unsubscribe.
    /// </summary>
    private readonly MvxSubscriptionToken _userloginEventToken;
    private readonly MvxSubscriptionToken _userlogoutEventToken;
    private readonly MvxSubscriptionToken _chatDataUpdatedEventEventToken;
    private readonly MvxSubscriptionToken _chatsReloadEventToken;
    private readonly IChatService _chatService;
    private readonly IMvxMessenger _messenger;
    private string _searchFilter;

    public MvxObservableCollection<ChatListItemViewModel> Chats { get; } = new MvxObservableCollection<ChatListItemViewModel>();
    
    public DataStateViewModel ChatsPanel { get; } = new DataStateViewModel();

    public ChatsListViewModel(IChatService chatService, IMvxMessenger messenger)
    {
      _chatService = chatService;
      _messenger = messenger;
      LoginCommand = CreateAsyncCommand(nameof(LoginCommand), Login);
      RefreshChatsCommand = CreateAsyncCommand(nameof(RefreshChatsCommand), RefreshChats);
      ReloadChatsCommand = CreateLongOperationCommand(nameof(ReloadChatsCommand), ReloadChats, "Loading chats...");
      SelectChatCommand = CreateCommand<ChatListItemViewModel>(nameof(SelectChatCommand), SelectChat);
      FilterChatsCommand = CreateAsyncCommand<string>(nameof(FilterChatsCommand), FilterChats);
      StartNewChatCommand = CreateAsyncCommand(nameof(StartNewChatCommand), StartNewChat);
      UpdateChatsFromCacheCommand = CreateAsyncCommand(nameof(UpdateChatsFromCacheCommand), UpdateChatsFromCache);
      
      ChatsPanel.EmptyMessage = "You have no messages yet";
      ChatsPanel.ErrorCommand = ReloadChatsCommand;
      ChatsPanel.LoginTitle = "Log in to view your chats";
      ChatsPanel.LoginDescription = "Once you login, you will be able to send messages.";
      ChatsPanel.LoginCommand = LoginCommand;
      _userloginEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(e => UpdateUserLoginState());
      _userlogoutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(e => UpdateUserLoginState());
      // A cache update re-renders from the cache, with filtering run on a background thread,
      // inside ExceptionGuardedCall.
      _chatDataUpdatedEventEventToken = _messenger.SubscribeOnMainThread<ChatDataUpdatedEvent>(e => ExceptionGuardedCall(UpdateChatsFromCache));
      _chatsReloadEventToken = _messenger.SubscribeOnMainThread<ChatsReloadEvent>(e => UpdateChatsReloadState());

    }
    
    public string SearchFilter
    {
      get => _searchFilter;
      set
      {
        // Filtering runs only when the text actually changed. The command is started without being
        // awaited and reads chats in Auto mode.
        if (SetProperty(ref _searchFilter, value))
        {
          // Ignore filtering for not authenticated users
          if (AuthenticationService.IsLoggedIn)
            FilterChatsCommand.ExecuteAsync(value);
        }
      }
    }

    public override Task Initialize()
    {
      UpdateUserLoginState();
      UpdateChatsReloadState();
      if (AuthenticationService.IsLoggedIn)
      {
        // The cache is filtered on the calling thread so chats appear at once. The silent refresh
        // then reads past the cache without showing a refresh indicator.
        ExceptionGuardedCall(() => UpdateChatsFromCache(heavyWorkInBackground: false));
        ExceptionGuardedCall(() => RefreshChats(silent: true));
      }
      return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
      base.ViewDestroy(viewFinishing);
      // A view that is not finishing keeps its subscriptions so events still reach this view
      // model.
      if (!viewFinishing)
          return;
      _userloginEventToken?.Dispose();
      _userlogoutEventToken?.Dispose();
      _chatDataUpdatedEventEventToken?.Dispose();
      _chatsReloadEventToken?.Dispose();
    }

    protected override void AppActivated()
    {
      base.AppActivated();
      // When user is logged in we want to load chats every time user navigates re-activates app, and chats page is displayed
      // in order to check any new messages
      if (AuthenticationService.IsLoggedIn && IsPresented)
        ExceptionGuardedCall(() => RefreshChats(silent: true));
    }

    #region Login

    public IMvxAsyncCommand LoginCommand { get; private set; }

    private async Task Login()
    {
      await NavigationService.Navigate<LoginViewModel>();
    }

    #endregion

    #region StartNewChat
    
    public IMvxAsyncCommand StartNewChatCommand { get; private set; }

    private async Task StartNewChat()
    {
      // Returns early when the user is not authenticated after EnsureUserAuthenticated.
      var loggedIn = await EnsureUserAuthenticated();
      if (!loggedIn) 
        return;
      
      var request = new ChatDetailsViewRequest(Chat.ChatWithSupport(), showKeyboard: true);
      await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
    }
    
    #endregion

    #region SelectChat

    public IMvxCommand<ChatListItemViewModel> SelectChatCommand { get; private set; }

    private void SelectChat(ChatListItemViewModel chatListItem)
    {
      var request = new ChatDetailsViewRequest(Chat.ChatForId(chatListItem.Chat.Id, chatListItem.Chat.Title));
      // Navigation is started but not awaited because this command is synchronous.
      NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
    }

    #endregion

    #region RefreshChats

    public IMvxAsyncCommand RefreshChatsCommand { get; private set; }

    /// <summary>
    /// The command path is not silent, so the refreshing indicator shows.
    /// </summary>
    private async Task RefreshChats()
    {
      await RefreshChats(false);
    }

    #endregion

    #region ReloadChats

    public IMvxAsyncCommand ReloadChatsCommand { get; private set; }

    /// <summary>
    /// Unlike RefreshChats, a failure here always sets the error state, even when chats are already
    /// shown. The exception is rethrown and the reloading state is cleared either way.
    /// </summary>
    private async Task ReloadChats()
    {
      ChatsPanel.SetReloadingState();
      try
      {
        await FilterChats(SearchFilter, DataReadMode.IgnoreCache);
      }
      catch
      {
        ChatsPanel.SetErrorState();
        throw;
      }
      finally
      {
        ChatsPanel.ClearReloadingState();
      }
    }

    #endregion
    
    #region FilterChats

    public IMvxAsyncCommand<string> FilterChatsCommand { get; private set; }

    /// <summary>
    /// Auto lets the chat service choose between cached and fresh data.
    /// </summary>
    private Task FilterChats(string filter)
    {
      return FilterChats(filter, readMode: DataReadMode.Auto);
    }

    private async Task FilterChats(string filter, DataReadMode readMode)
    {
      var allChats = await _chatService.GetChats(readMode);
      await FilterChats(filter, allChats);
    }

    #endregion

    #region UpdateChatsFromCache

    public IMvxAsyncCommand UpdateChatsFromCacheCommand { get; private set; }

    private async Task UpdateChatsFromCache()
    {
      await UpdateChatsFromCache(heavyWorkInBackground: true);
    }

    #endregion
    
    /// <summary>
    /// A silent refresh shows no indicator. On failure the error state is set only when no chats
    /// are shown, so a visible list stays in place. The exception is still rethrown.
    /// </summary>
    private async Task RefreshChats(bool silent)
    {
      if (!silent)
        ChatsPanel.SetRefreshingState();
      try
      {
        await FilterChats(SearchFilter, DataReadMode.IgnoreCache);
      }
      catch
      {
        if (Chats.IsEmpty())
          ChatsPanel.SetErrorState();
        throw;
      }
      finally
      {
        if (!silent)
          ChatsPanel.ClearRefreshingState();
      }
    }
    
    private void UpdateUserLoginState()
    {
      if (AuthenticationService.IsLoggedIn)
        ChatsPanel.ClearLoginState();
      else
        ChatsPanel.SetLoginState();
    }
    
    /// <summary>
    /// Mirrors the service's IsReloading flag in the panel.
    /// </summary>
    private void UpdateChatsReloadState()
    {
      if (_chatService.IsReloading)
        ChatsPanel.SetReloadingState();
      else
        ChatsPanel.ClearReloadingState();
    }

    private async Task UpdateChatsFromCache(bool heavyWorkInBackground)
    {
      var allChats = _chatService.GetCachedChats();
      await FilterChats(SearchFilter, allChats, heavyWorkInBackground);
    }

    /// <summary>
    /// Filtering runs on the thread pool unless heavyWorkInBackground is false. An empty result
    /// shows the empty state only while the login prompt is not shown, so it does not replace that
    /// prompt. Chats is then replaced as a whole, and an active reloading state is cleared because
    /// data has arrived.
    /// </summary>
    private async Task FilterChats(string filter, IList<Chat> allChats, bool heavyWorkInBackground = true)
    {
      var chatWrappers = allChats.Select(chat => new ChatListItemViewModel(chat)).ToList();
      IList<ChatListItemViewModel> filteredChats;
      if (heavyWorkInBackground)
        filteredChats = await Task.Run(() => DoFilter(filter, chatWrappers));
      else
        filteredChats = DoFilter(filter, chatWrappers);
      if (filteredChats.IsEmpty())
      {
        if (!ChatsPanel.NeedLogin)
          ChatsPanel.SetEmptyState();
      }
      else
      {
        ChatsPanel.ClearEmptyState();
      }
      Chats.ReplaceWith(filteredChats);
      if (_chatService.IsReloading)
        ChatsPanel.ClearReloadingState();
    }
    
    /// <summary>
    /// The filter is passed through GetNotNull and trimmed before each chat's MatchesFilter check.
    /// Matches are sorted by LastMessageSendTime, newest first.
    /// </summary>
    private IList<ChatListItemViewModel> DoFilter(string filter, IList<ChatListItemViewModel> chats)
    {
      filter = filter.GetNotNull().Trim();
      var filteredChats = chats
        .Where(chat => chat.MatchesFilter(filter))
        .OrderByDescending(chat => chat.LastMessageSendTime)
        .ToList();
      return filteredChats;
    }
  }
}
