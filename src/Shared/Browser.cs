using AngleSharp;
using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Obsalin.Shared
{
    /// <summary>
    /// Loads the site's pages through AngleSharp's loader and leaves out the URLs that the filters block.
    /// </summary>
    public class Browser
    {
        private readonly IBrowsingContext Context = BrowsingContext.New(Configuration.Default.WithDefaultLoader());

        private readonly Dictionary<CoreWebView2WebResourceContext, string[]> FilterUrls = new Dictionary<CoreWebView2WebResourceContext, string[]>();

        /// <summary>
        /// Keeps the URL patterns (* matches any text) for that context, in place of earlier ones.
        /// </summary>
        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            FilterUrls[context] = urls;
        }

        private bool IsBlocked(string url)
        {
            return FilterUrls.Where(f => f.Key == CoreWebView2WebResourceContext.All || f.Key == CoreWebView2WebResourceContext.Document)
                .SelectMany(f => f.Value)
                .Any(pattern => Regex.IsMatch(url, "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$"));
        }

        /// <summary>
        /// The page, or null when its URL is blocked.
        /// </summary>
        public async Task<IDocument> Open(string url)
        {
            if (IsBlocked(url))
                return null;
            return await Context.OpenAsync(url);
        }
    }
}
