/*
 * Web is 1 and Api is 2; zero matches neither.
 */
namespace Selrerix.Hunt.Domain.Chats;

public enum MessageSource
{
    Web = 1,
    Api = 2
}
