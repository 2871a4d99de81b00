/*
 * A single asynchronous call that reloads notifications and returns the response.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Notifications.User;

namespace Selrerix.Hunt.Services;

public interface IAccountNotificationsService
{
    Task<GetNotificationsResponse> ReloadNotifications();
}
