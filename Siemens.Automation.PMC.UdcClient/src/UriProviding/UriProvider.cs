/*
 * Builds request URIs from a uri data object by reflection. GetUri first formats the linked
 * query's BaseUri with the UriParameter property values. It then appends each non-null
 * QueryParameter property as name=value text joined by ampersands. Reflection runs on the type
 * argument TUriData, not the runtime type of the object. All URIs are relative and sit under
 * /api/v1/items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Reflection;
using Siemens.Automation.PMC.UdcClient.UriProviding.Attributes;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using System.Globalization;

namespace Siemens.Automation.PMC.UdcClient.UriProviding
{
    internal class UriProvider : IUriProvider
    {
        
        public Uri ItemsUri { get; } = new Uri("/api/v1/items", UriKind.Relative);

        /// <summary>
        /// For a device id and command name reset the result is
        /// /api/v1/items/{deviceId}/commands/reset.
        /// </summary>
        public Uri GetCommandsUri(Guid deviceId, string commandName)
        {
            return new Uri($"{ItemsUri}/{deviceId}/commands/{commandName}", UriKind.Relative);
        }
        public Uri GetUri<TUriData>(TUriData uriData) where TUriData : IQueryUriData
        {
            var baseUri = GetFormattedUri(uriData);
            return GetUriWithQueryParameters(uriData, baseUri);
        }
        private Uri GetUriWithQueryParameters<TUriData>(TUriData uriData, Uri uri) where TUriData : IQueryUriData
        {
            var uriDataType = typeof(TUriData);
            var queryAttributes = new List<string>();
            foreach (var pi in uriDataType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(QueryParameterAttribute))))
            {
                var attribute = (QueryParameterAttribute)pi.GetCustomAttributes().FirstOrDefault(a => a is QueryParameterAttribute);
                var val = pi.GetValue(uriData);
                if (val != null)
                     queryAttributes.Add(attribute.GetValue(val));
            }
            // Without query values the base URI object is returned as is. Otherwise the result
            // looks like base?select=a&culture=en.
            return queryAttributes.Count > 0? new Uri($"{uri}?{string.Join("&",queryAttributes)}", UriKind.Relative): uri;
        }
        private Uri GetFormattedUri<TUriData>(TUriData uriData) where TUriData : IQueryUriData
        {
            var uriDataType = typeof(TUriData);
            var parameterOrders = new List<int>();
            var parameterOrderPis = new Dictionary<int, PropertyInfo>();

            foreach (var pi in uriDataType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(UriParameterAttribute))))
            {
                var attribute = (UriParameterAttribute)pi.GetCustomAttributes().FirstOrDefault(a => a is UriParameterAttribute);
                parameterOrders.Add(attribute.Order);
                // Two properties with the same Order make Add throw ArgumentException.
                parameterOrderPis.Add(attribute.Order, pi);
            }
            if (parameterOrders.Count > 0)
            {
                List<String> parameters = new List<string>();
                // Positions come from the sorted order, not from the Order numbers themselves, so
                // Orders 2 and 5 fill {0} and {1}. Values are converted with the invariant
                // culture, and a null value becomes an empty string.
                foreach (var order in parameterOrders.OrderBy(o => o))
                {
                    parameters.Add(Convert.ToString(parameterOrderPis[order].GetValue(uriData), CultureInfo.InvariantCulture));
                
                }
                string s = uriData.Query.BaseUri.ToString();
                var data = parameters.ToArray();
                // string.Format ignores surplus values, so a BaseUri without placeholders passes
                // through unchanged.
                return new Uri(string.Format(s, data), UriKind.Relative);
            }
            return uriData.Query.BaseUri;
        }

    }
}
