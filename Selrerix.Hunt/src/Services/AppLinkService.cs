/*
 * Turns an incoming URL into AppLinkData and, when its type is recognized, publishes an
 * AppLinkReceivedEvent on the messenger. HandleAppLink returns false without publishing for empty,
 * non-absolute or unrecognized URLs.
 */
using System;
using System.Linq;
using System.Web;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public class AppLinkService : IAppLinkService
    {
        private readonly IMvxMessenger _messenger;

        public AppLinkService(IMvxMessenger messenger)
        {
            _messenger = messenger;
        }

        public bool HandleAppLink(string url)
        {
            var urlData = ParseUrl(url);
            if (urlData == null || urlData.Type == AppLinkType.None)
                return false;

            RiseAppLinkReceived(urlData);
            
            return true;
        }

        private AppLinkData ParseUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return null;
            
            var absolutePath = uri.AbsolutePath;
            // The query is decoded into a name-value collection, whose indexer joins repeated keys
            // into one comma-separated value.
            var parameters = HttpUtility.ParseQueryString(uri.Query);
            // The query parameters become a dictionary; parameters without a name (null key) are
            // left out.
            var parametersByKey = parameters.AllKeys.Where(k => k != null).ToDictionary(k => k, v => parameters[v]);
            
            var appLinkType = AppLinkType.None;
            // Only paths starting with "/mobileStripe", in any letter case, are recognized. For
            // example, a path "/MobileStripe/done" with query "x=1" gives StripePaymentCompleted
            // with UrlParams {x: "1"}.
            if (absolutePath.StartsWith("/mobileStripe", StringComparison.InvariantCultureIgnoreCase))
                appLinkType = AppLinkType.StripePaymentCompleted;
            
            var urlData = new AppLinkData
            {
                Url = url,
                UrlParams = parametersByKey,
                Type = appLinkType
            };
            return urlData;
        }

        private void RiseAppLinkReceived(AppLinkData urlData)
        {
            _messenger.Publish(new AppLinkReceivedEvent(this, urlData));
        }
    }
}
