/*
 * Turns one chat from the leads query into a list row with display text, a set of decision labels
 * and the current selection. The labels come from every ChatLeadDecision except Undefined,
 * humanized, and a dictionary maps each label back to its enum value. When the view sets
 * SelectedDecision, the setter turns the label back into SelectedDecisionValue and runs the parent
 * page's DecisionChangedCommand with this item. ShowChatDetailsCommand passes this item on to the
 * parent's details command.
 */
using System.Collections.Generic;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Domain.Chats;
using Humanizer;
using MvvmCross.Commands;
using System.Linq;

namespace Selrerix.Hunt.ViewModels.ChatLeadsReportViewModels
{
  public class ChatLeadsReportItemViewModel : ItemViewModel
  {
    /// <summary>
    /// Enum value to display label, without Undefined; fills Decisions and turns a chosen label
    /// back into its enum value.
    /// </summary>
    private readonly Dictionary<ChatLeadDecision, string> _decisionsDict;
    private string _title;
    private string _interlocutorPhotoUrl;
    private string _chatContextName;
    private string _lastMessage;
    private string[] _decisions;
    private string _selectedDecision;

    public ChatLeadsReportItemViewModel(GetChatsWithLeadsResponse.ChatDto chat, IMvxCommand<ChatLeadsReportItemViewModel> decisionChangedCommand,
      IMvxAsyncCommand<ChatLeadsReportItemViewModel> showChatDetailsCommand)
    {
      _decisionsDict = Enum<ChatLeadDecision>.GetValues().Where(x => x != ChatLeadDecision.Undefined).ToDictionary(x => x, y => y.Humanize());
      Title = $"Chat with {chat.Interlocutor.Hunter.FirstName} {chat.Interlocutor.Hunter.LastName}";
      InterlocutorPhotoUrl = chat.Interlocutor.Hunter.PhotoUrl;
      ChatContextName = chat.ChatContextItemName;
      // The format prints the day without a leading zero, an abbreviated month name and a
      // two-digit year.
      LastMessage = $"Last message: {chat.Interlocutor.LastDeliveryDate:d MMM yy}";
      Decisions = _decisionsDict.Values.ToArray();
      // Undefined becomes null so no label shows as selected. DecisionChangedCommand is still null
      // at this point, so the setter does not notify the parent during construction.
      SelectedDecision = chat.ChatLastLeadDecision != ChatLeadDecision.Undefined ? _decisionsDict.GetValueOrDefault(chat.ChatLastLeadDecision) : null;
      ShowChatDetailsCommand = new MvxAsyncCommand(() => showChatDetailsCommand.ExecuteAsync(this));
      DecisionChangedCommand = decisionChangedCommand;
      // Set directly because a null label leaves the setter with no change, so it would never
      // assign SelectedDecisionValue.
      SelectedDecisionValue = chat.ChatLastLeadDecision;
      Chat = chat;
    }

    #region Properties

    public string Title
    {
      get => _title;
      private set => SetProperty(ref _title, value);
    }

    public string InterlocutorPhotoUrl
    {
      get => _interlocutorPhotoUrl;
      private set => SetProperty(ref _interlocutorPhotoUrl, value);
    }

    public string ChatContextName
    {
      get => _chatContextName;
      private set => SetProperty(ref _chatContextName, value);
    }

    public string LastMessage
    {
      get => _lastMessage;
      private set => SetProperty(ref _lastMessage, value);
    }

    public string[] Decisions
    {
      get => _decisions;
      private set => SetProperty(ref _decisions, value);
    }

    public string SelectedDecision
    {
      get => _selectedDecision;
      private set
      {
        // Only a real change updates the enum value and notifies the parent; setting the same
        // label again does nothing.
        if (SetProperty(ref _selectedDecision, value))
        {
          // A label missing from the dictionary yields a default KeyValuePair, so the value
          // becomes the enum's default.
          SelectedDecisionValue = value != null ? _decisionsDict.FirstOrDefault(x => x.Value == value).Key : default;
          DecisionChangedCommand?.Execute(this);
        }
      }
    }

    #endregion

    #region Commands

    public IMvxAsyncCommand ShowChatDetailsCommand { get; private set; }
    public IMvxCommand<ChatLeadsReportItemViewModel> DecisionChangedCommand { get; private set; }

    #endregion

    internal ChatLeadDecision SelectedDecisionValue { get; private set; }

    /// <summary>
    /// Kept so the parent page can read ChatId when it submits decisions or opens the chat.
    /// </summary>
    internal GetChatsWithLeadsResponse.ChatDto Chat { get; private set; }
  }
}
