using System.Threading.Tasks;

using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services
{
    /// <summary>
    ///     Сервис для работы с подписками на новые охоты.
    /// </summary>
    public interface ISubscriptionsService
    {
        /// <summary>
        ///     Получает список подписок.
        /// </summary>
        /// <param name="readMode">Режим чтения.</param>
        /// <param name="index">Номер первой записи на странице</param>
        /// <param name="size">Размер страницы.</param>
        Task<GetSubscriptionsResponse> GetSubscriptions(DataReadMode readMode, int? index = null, int? size = null);

        /// <summary>
        /// Fetches one subscription by its identifier; the result type differs from the paged list.
        /// </summary>
        Task<GetSubscriptionResponse> GetSubscription(int subscriptionId);

        /// <summary>
        ///     Создает подписку (в синхронном режиме).
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <param name="email">Email пользователя (для неавторизованных пользователей).</param>
        /// <param name="name">Имя пользователя (для неавторизованных пользователей).</param>
        Task CreateSubscription(HuntSearchFilter filter, string email = null, string name = null, string timezoneId = null, string currencyIso3Code = null, string localeIso2Code = null);

        /// <summary>
        ///     Обновляет подписку.
        /// </summary>
        /// <param name="subscriptionId">Идентификатор подписки.</param>
        /// <param name="filter">Новый фильтр.</param>
        Task UpdateSubscription(int subscriptionId, HuntSearchFilter filter);

        /// <summary>
        ///     Удаляет подписку.
        /// </summary>
        /// <param name="subscriptionId">Идентификатор подписки.</param>
        Task DeleteSubscription(int subscriptionId);

        /// <summary>
        /// Resolves a search filter into its details from the server, so a subscription can show
        /// what it matches.
        /// </summary>
        Task<GetSearchFilterDetailsResponse> GetSearchFilterDetails(HuntSearchFilter filter);
    }
}
