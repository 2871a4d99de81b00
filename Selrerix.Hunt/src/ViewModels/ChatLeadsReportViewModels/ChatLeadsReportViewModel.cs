/*
 * Lets the user pick a lead decision for each chat listed under a chat-leads notification and
 * submit those decisions together. The notification id comes from the current user in the
 * parameterless Prepare, or from the view request, and is used both to load pages and as the
 * session id when submitting. PagedCollectionViewModel pulls pages of 20 through
 * GetChatLeadsReportPage, which gives each row this page's decision and details commands. A
 * decision change recomputes SubmitCommandEnabled. Submit sends only the rows that have a
 * decision, then refreshes the list and recomputes the state.
 */
using System;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;
using System.Linq;
using Selrerix.Hunt.ViewModels.ChatViewModels;

namespace Selrerix.Hunt.ViewModels.ChatLeadsReportViewModels
{
  public class ChatLeadsReportViewModel : PageViewModel<ChatLeadsReportViewRequest>
  {
    /// <summary>
    /// Guid.Empty when the current user has no notification id.
    /// </summary>
    private Guid _chatLeadsNotificationId;
    private readonly IChatService _chatService;
    private readonly IAccountService _accountService;
    private bool _submitCommandEnabled;

    public ChatLeadsReportViewModel(IChatService chatService, IAccountService accountService)
    {
      _chatService = chatService;
      _accountService = accountService;
      ChatLeadsReportItems = new PagedCollectionViewModel<ChatLeadsReportItemViewModel>(this, GetChatLeadsReportPage,
        20);
      SubmitCommand = CreateLongOperationCommand(nameof(SubmitCommand), Submit, "Please wait...");
      ShowChatDetailsCommand = CreateAsyncCommand<ChatLeadsReportItemViewModel>(nameof(ShowChatDetailsCommand),
        ShowChatDetails);
      DecisionChangedCommand = CreateCommand<ChatLeadsReportItemViewModel>(nameof(DecisionChangedCommand),
        DecisionChanged);
    }

    public PagedCollectionViewModel<ChatLeadsReportItemViewModel> ChatLeadsReportItems { get; private set; }

    public bool SubmitCommandEnabled
    {
      get => _submitCommandEnabled;
      private set => SetProperty(ref _submitCommandEnabled, value);
    }


    public override void Prepare()
    {
      base.Prepare();
      _chatLeadsNotificationId = _accountService.CurrentUser.ChatLeadsNotificationId ?? Guid.Empty;
    }

    public override void Prepare(ChatLeadsReportViewRequest parameter)
    {
      base.Prepare(parameter);
      _chatLeadsNotificationId = parameter.ChatLeadsNotificationId;
    }

    public override Task Initialize()
    {
      // The reload is started with Execute and not awaited, so the submit state below uses
      // whatever Items holds right now.
      ChatLeadsReportItems.ReloadItemsCommand.Execute();
      
      UpdateSubmitState();
      return base.Initialize();
    }

    #region Submit

    public IMvxAsyncCommand SubmitCommand { get; private set; }

    private async Task Submit()
    {
      // An empty list, or no row with a decision (checked below), returns without calling the
      // service.
      if (ChatLeadsReportItems.Items.IsEmpty())
        return;

      var transactionSessionId = _chatLeadsNotificationId;

      // Rows left at Undefined are skipped. With three rows where one is Undefined, two decision
      // DTOs are sent.
      var decisions = ChatLeadsReportItems.Items
        .Where(x => x.SelectedDecisionValue != ChatLeadDecision.Undefined)
        .Select(x => new ReportChatLeadsRequest.ChatLeadDecisionDto{ChatId = x.Chat.ChatId, Decision = x.SelectedDecisionValue}).ToList();
      if (decisions.IsEmpty())
        return;
      
      await _chatService.ReportChatLeads(decisions, transactionSessionId);

      await ChatLeadsReportItems.RefreshItemsCommand.ExecuteAsync(false);
      
      // Recalculate submit command status
      UpdateSubmitState();
    }

    #endregion

    #region ShowChatDetailsCommand

    public IMvxAsyncCommand<ChatLeadsReportItemViewModel> ShowChatDetailsCommand { get; private set; }

    private async Task ShowChatDetails(ChatLeadsReportItemViewModel item)
    {
      var request = new ChatDetailsViewRequest(Chat.ChatForId(item.Chat.ChatId, item.Chat.ChatTitle));
      await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
    }

    #endregion

    #region DecisionChanged

    public IMvxCommand<ChatLeadsReportItemViewModel> DecisionChangedCommand { get; private set; }

    /// <summary>
    /// The item is not inspected; every change rescans all rows.
    /// </summary>
    private void DecisionChanged(ChatLeadsReportItemViewModel item)
    {
      UpdateSubmitState();
    }

    #endregion
    
    private void UpdateSubmitState()
    {
      // True when at least one row has a decision other than Undefined. A null Items gives false.
      SubmitCommandEnabled = ChatLeadsReportItems.Items?.Any(x => x.SelectedDecisionValue != ChatLeadDecision.Undefined) ?? false;
    }
    
    private async Task<PageCollectionResponse<ChatLeadsReportItemViewModel>> GetChatLeadsReportPage(int index,
      int pageSize)
    {
      var chatLeads = await _chatService.GetChatsWithLeads(index, pageSize, _chatLeadsNotificationId);
      // PageSize and TotalCount are both the number of chats returned, not the requested pageSize.
      // A request for 20 that returns 7 reports 7 and 7.
      return new PageCollectionResponse<ChatLeadsReportItemViewModel>{PageIndex = index, PageSize = chatLeads.Items.Count, TotalCount = chatLeads.Items.Count, Items = chatLeads.Items?.Select(x=>new ChatLeadsReportItemViewModel(x, DecisionChangedCommand, ShowChatDetailsCommand)).ToList()};
    }
  }
}
