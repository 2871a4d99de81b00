/*
 * Two notification kinds numbered 1 and 2; zero matches neither.
 */
namespace Selrerix.Hunt.Domain.Chats;

public enum ChatNotificationType
{
    ChatReminder = 1,
    HowToBook = 2
}
