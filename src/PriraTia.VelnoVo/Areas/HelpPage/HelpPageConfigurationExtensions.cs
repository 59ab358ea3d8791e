/*
 * Keeps help-page samples, keyed by media type, in the Properties bag of the HttpConfiguration.
 * Code holding the same configuration reads and writes one dictionary. SetSampleForMediaType
 * writes through GetSamplesByMediaType, which creates that dictionary on first use.
 */
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Web.Http;

namespace PriraTia.VelnoVo.Areas.HelpPage
{
    public static class HelpPageConfigurationExtensions
    {
        private const string SampleKey = "HelpPage.SamplesByMediaType";

        /// <summary>
        /// Keeps a sample to show on every action's help page under that media type
        /// </summary>
        public static void SetSampleForMediaType(this HttpConfiguration config, object sample, MediaTypeHeaderValue mediaType)
        {
            GetSamplesByMediaType(config)[mediaType] = sample;
        }

        public static IDictionary<MediaTypeHeaderValue, object> GetSamplesByMediaType(this HttpConfiguration config)
        {
            // GetOrAdd keeps the first dictionary stored under the key, so later calls return that
            // same instance.
            return (IDictionary<MediaTypeHeaderValue, object>)config.Properties.GetOrAdd(SampleKey, k => new Dictionary<MediaTypeHeaderValue, object>());
        }
    }
}
