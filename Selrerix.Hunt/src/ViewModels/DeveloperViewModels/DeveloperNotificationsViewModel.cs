/*
 * Lets a developer fire local test push notifications of several kinds. Four of the commands ask
 * for an identifier in a text prompt and stop if the prompt returns no value. They then build a
 * PushNotification whose Data dictionary holds that identifier under a key specific to the
 * notification type. The calendar command needs no input and sends an empty dictionary. Every
 * command ends in ShowNotification, which passes the assembled notification to the notification
 * service's test method.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels;

public class DeveloperNotificationsViewModel : PageViewModel
{
    private readonly INotificationService _notificationService;

    public DeveloperNotificationsViewModel(INotificationService notificationService)
    {
        _notificationService = notificationService;
        ShowChatNotificationCommand = CreateAsyncCommand(nameof(ShowChatNotificationCommand), ShowChatNotification);
        ShowBookingNotificationCommand = CreateAsyncCommand(nameof(ShowBookingNotificationCommand), ShowBookingNotification);
        // This command alone runs synchronously, so it is built with CreateCommand instead of
        // CreateAsyncCommand.
        ShowCalendarNotificationCommand = CreateCommand(nameof(ShowCalendarNotificationCommand), ShowCalendarNotification);
        ShowSubscriptionNotificationCommand = CreateAsyncCommand(nameof(ShowSubscriptionNotificationCommand), ShowSubscriptionNotification);
        ShowClrNotificationCommand = CreateAsyncCommand(nameof(ShowClrNotificationCommand), ShowClrNotification);
    }
    
    public IMvxAsyncCommand ShowChatNotificationCommand { get; }

    async Task ShowChatNotification()
    {
        var result = await RequestPayload("Chat ID");
        if (!result.hasValue) return;
        // The entered text goes into the chatId entry and into the message as it is, without
        // checks.
        ShowNotification("Test chat notification", $"This is a test chat notification with ChatId= {result.value}", new Dictionary<string, string>() { { "chatId", result.value } }, PushNotificationGroup.Chat, PushNotificationType.ChatNewMessage);
    }
    
    public IMvxAsyncCommand ShowBookingNotificationCommand { get; }
    
    async Task ShowBookingNotification()
    {
        var result = await RequestPayload("Booking ID");
        if (!result.hasValue) return;
        ShowNotification("Test booking notification", $"This is a test booking notification with BookingId= {result.value}", new Dictionary<string, string>() { { "bookingId", result.value } }, PushNotificationGroup.Booking, PushNotificationType.BookingRequested);
    }
    
    public IMvxCommand ShowCalendarNotificationCommand { get; }
    
    void ShowCalendarNotification()
    {
        // The BookingRequested type is reused here under the Calendar group, and no identifier is
        // sent.
        ShowNotification("Test calendar notification", "This is a test calendar notification", new Dictionary<string, string>(), PushNotificationGroup.Calendar, PushNotificationType.BookingRequested);
    }
    
    public IMvxAsyncCommand ShowSubscriptionNotificationCommand { get; }
    
    async Task ShowSubscriptionNotification()
    {
        var result = await RequestPayload("Subscription ID");
        if (!result.hasValue) return;
        ShowNotification("Test subscription notification", $"This is a test subscription notification with SubscriptionId= {result.value}", new Dictionary<string, string>() { { "subscriptionId", result.value } }, PushNotificationGroup.Subscription, PushNotificationType.SubscriptionNewOffers);
    }
    
    public IMvxAsyncCommand ShowClrNotificationCommand { get; }
    
    async Task ShowClrNotification()
    {
        // The prompt title also sets the message text, which reads "Enter
        // ChatLeadsNotificationId".
        var result = await RequestPayload("ChatLeadsNotificationId");
        if (!result.hasValue) return;
        ShowNotification("Test CLR notification", $"This is a test CLR notification with NotificationId= {result.value}", new Dictionary<string, string>() { { "chatLeadsNotificationId", result.value } }, PushNotificationGroup.CLR, PushNotificationType.ChatLeadsReportRequired);
    }
    
    /// <summary>
    /// Returns the prompt's tuple unchanged; callers abort when hasValue is false. The title is
    /// passed as the first and last arguments and also builds the message, for example "Enter Chat
    /// ID".
    /// </summary>
    async Task<(bool hasValue, string value)> RequestPayload(string title)
    {
        return await UserInteraction.ShowContinueWithField(title, $"Enter {title}", "Ok", "Cancel", title);
    }

    void ShowNotification(string title, string message, Dictionary<string, string> data, PushNotificationGroup group, PushNotificationType type)
    {
        // Group and Type are set separately, so a test can pair any group with any type, as the
        // calendar case does.
        var notification = new PushNotification()
        {
            Title = title,
            Message = message,
            Data = data,
            Group = group,
            Type = type
        };
        _notificationService.ShowTestNotification(notification);
    }
}
