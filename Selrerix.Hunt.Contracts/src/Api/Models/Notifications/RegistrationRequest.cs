/*
 * Request pairing a device handle with its NotificationsPlatform for notification registration.
 */
namespace Selrerix.Hunt.Api.Models.Notifications;

public class RegistrationRequest
{
    public string DeviceHandle { get; set; }
    public NotificationsPlatform Platform { get; set; }
}
