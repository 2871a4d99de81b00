/*
 * Builds request URLs from a root, a relative path and query parameters. ConstructApiUrl defaults
 * the root to ApiRootUrl and supplies an empty parameter list when none is given. CombineUrl joins
 * the path with exactly one slash and appends the encoded query. ConstructUrlParams flattens a
 * request object into those parameters by reflection, so a typed request becomes a query string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;

namespace Selrerix.Mobile.Services;

public abstract class UrlServiceBase : IUrlServiceBase
{
    public abstract string ApiRootUrl { get; }

    public UrlServiceBase()
    {
    }

    protected virtual string ConstructApiUrl(string baseUri, string relativeUri, IList<KeyValuePair<string, object>> urlParams = null)
    {
        return ConstructApiUrlBase(baseUri, relativeUri, urlParams);
    }

    protected virtual string ConstructApiUrl(string relativeUri, IList<KeyValuePair<string, object>> urlParams = null)
    {
        return ConstructApiUrlBase(ApiRootUrl, relativeUri, urlParams);
    }

    private string ConstructApiUrlBase(string baseUri, string relativeUri, IList<KeyValuePair<string, object>> urlParams = null)
    {
        var urlParamsActual = urlParams ?? new List<KeyValuePair<string, object>>();
        return CombineUrl(baseUri, relativeUri, urlParamsActual);
    }

    protected IList<KeyValuePair<string, object>> ConstructUrlParams<TRequest>(TRequest request) where TRequest : class
    {
        var urlParams = new Dictionary<string, object>();
        if (request != null)
            MapObjectParamsToDictionary(urlParams, request, null);

        return urlParams.ToList();
    }

    protected virtual string CombineUrl(string baseUri, string relativeUri, IList<KeyValuePair<string, object>> urlParams = null)
    {
        string absoluteUrl;
        // With no root, the relative path is used as is. Otherwise exactly one slash is kept at
        // the join: root "api/" and path "/items" give "api/items".
        if (string.IsNullOrEmpty(baseUri))
            absoluteUrl = relativeUri;
        else
            absoluteUrl = baseUri.TrimEnd('/') + "/" + relativeUri.TrimStart('/');

        return CombineUrl(absoluteUrl, urlParams);
    }

    protected virtual string CombineUrl(string absoluteUrl, IList<KeyValuePair<string, object>> urlParams = null)
    {
        var url = absoluteUrl;
        // Null-valued parameters are dropped, values are formatted in the invariant culture, and
        // names and values are URL-encoded: [("page", 2), ("q", null), ("tag", "a b")] gives
        // "?page=2&tag=a+b". A trailing "?" or "&" is trimmed first, so the query is not doubled.
        if (urlParams != null && urlParams.Any())
        {
            var paramsEncoded = urlParams.Where(kvp => kvp.Value != null)
                .Select(kvp => HttpUtility.UrlEncode(kvp.Key) + "=" + HttpUtility.UrlEncode(Convert.ToString(kvp.Value, CultureInfo.InvariantCulture)));

            url = url.TrimEnd('?', '&') + "?" + string.Join("&", paramsEncoded);
        }

        return url;
    }

    /// <summary>
    /// Recursively flattens source into key paths: properties join with "." and collection items
    /// take "[i]". A request with Page = 2 and Filter.Ids = [5, 7] yields "Page"="2",
    /// "Filter.Ids[0]"="5" and "Filter.Ids[1]"="7". Null properties are skipped, and a repeated key
    /// overwrites the earlier value.
    /// </summary>
    private void MapObjectParamsToDictionary(Dictionary<String, Object> dictionary, Object source, String key)
    {
        Type type = source.GetType();

        // This test must come before the IEnumerable test, because string is itself IEnumerable
        // and would otherwise be split into characters. DateTime uses the round-trip "O" format.
        if (IsConvertibleToString(type))
        {
            if (source is DateTime dateTime)
                dictionary[key] = dateTime.ToString("O", CultureInfo.InvariantCulture);
            else
                dictionary[key] = Convert.ToString(source, CultureInfo.InvariantCulture);
        }
        else if (source is System.Collections.IEnumerable collection)
        {
            var i = 0;
            foreach (object item in collection)
            {
                MapObjectParamsToDictionary(dictionary, item, $"{key}[{i}]");
                i++;
            }
        }
        else
        {
            foreach (var prop in GetPublicProperties(source))
            {
                var paramName = String.IsNullOrEmpty(key) ? prop.Name : key + "." + prop.Name;
                MapObjectParamsToDictionary(dictionary, prop.GetValue(source, null), paramName);
            }
        }
    }

    internal static bool IsConvertibleToString(Type type) => TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string));

    internal static IEnumerable<PropertyInfo> GetPublicProperties(object obj) =>
        obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
            .Where(x => x.GetValue(obj, null) != null);
}
