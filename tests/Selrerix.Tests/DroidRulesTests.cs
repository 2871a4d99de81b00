/*
 * Checks Android-side rules: turning the data dictionary of a Firebase RemoteMessage into a parsed
 * push with a notification tag, and pluralising the noun that is passed as the converter
 * parameter.
 */
using Firebase.Messaging;
using MvvmCross.Converters;
using Selrerix.Hunt.Domain.PushNotifications;
using Selrerix.Hunt.Droid.Converters;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Services;
using Xunit;

namespace Selrerix.Tests;

/// <summary>
/// Rules of 006 that push notifications and list texts rest on.
/// </summary>
public class DroidRulesTests
{
    [Fact]
    public void Push_IsParsedFromItsDataAndTaggedByGroupAndObject()
    {
        var message = new RemoteMessage(new Dictionary<string, string>
        {
            ["title"] = "New message", ["body"] = "Hello", ["pushGroup"] = "Chat", ["pushType"] = "ChatNewMessage", ["chatId"] = "7"
        });

        Assert.True(NotificationService.TryParseNotification(message, out var push));
        Assert.Equal(PushNotificationGroup.Chat, push.Group);
        Assert.Equal("New message", push.Title);
        // The tag joins the group name and the chat id with an underscore, here Chat and 7.
        Assert.Equal("Chat_7", HuntNotificationsHelper.GetNotificationTag(push));

        // A pushGroup that names no known group makes parsing fail.
        Assert.False(NotificationService.TryParseNotification(new RemoteMessage(new Dictionary<string, string> { ["pushGroup"] = "Nope" }), out _));
    }

    [Fact]
    public void QuantityText_PluralisesTheBoundNoun()
    {
        IMvxValueConverter converter = new QuantityConverter();

        Assert.Equal("1 day", converter.Convert(1, typeof(string), "day", null));
        // The converter parameter carries the singular noun. A count of 1 keeps it as it is, and a
        // count of 3 makes it plural.
        Assert.Equal("3 hunters", converter.Convert(3, typeof(string), "hunter", null));
    }
}
