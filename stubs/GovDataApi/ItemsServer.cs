// Stand-in for the agency's geographic search API that the app asks (App.xaml.cs): a small
// HttpListener server that answers GET /api/Items from the places in items.xml beside it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GovDataApi
{
    /// <summary>
    /// Answers GET /api/Items?text=&amp;latitude=&amp;longitude=&amp;radius= with the items whose
    /// title or description contains text (case-insensitive) and that lie at most radius miles
    /// from the point, as SearchResult elements in the root's default namespace.
    /// </summary>
    public class ItemsServer : IDisposable
    {
        private const double EarthRadiusMiles = 3958.8;
        private static readonly XNamespace _ns = "urn:govdataapi:items";

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<XElement> _items;

        /// <summary>
        /// Loads items.xml and starts answering at prefix, such as http://127.0.0.1:5000/.
        /// </summary>
        public ItemsServer(string prefix)
        {
            _items = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "items.xml"))
                .Root.Elements("SearchResult").ToList();
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    // Closing the listener ends the wait for the next request.
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            NameValueCollection query = context.Request.QueryString;
            string text = query["text"] ?? string.Empty;
            double latitude, longitude, radius;

            if (context.Request.Url.AbsolutePath != "/api/Items")
            {
                response.StatusCode = 404;
            }
            else if (!TryParse(query["latitude"], out latitude)
                || !TryParse(query["longitude"], out longitude)
                || !TryParse(query["radius"], out radius))
            {
                response.StatusCode = 400;
            }
            else
            {
                IEnumerable<XElement> matches = _items
                    .Where(item => Contains(item, "Title", text) || Contains(item, "Description", text))
                    .Where(item => DistanceMiles(latitude, longitude,
                        double.Parse(item.Element("Latitude").Value, CultureInfo.InvariantCulture),
                        double.Parse(item.Element("Longitude").Value, CultureInfo.InvariantCulture)) <= radius);

                var document = new XDocument(new XElement(_ns + "ArrayOfSearchResult",
                    matches.Select(item => new XElement(_ns + "SearchResult",
                        item.Elements().Select(field => new XElement(_ns + field.Name.LocalName, field.Value))))));

                response.ContentType = "text/xml; charset=utf-8";
                document.Save(response.OutputStream);
            }
            response.Close();
        }

        private static bool TryParse(string value, out double number)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static bool Contains(XElement item, string field, string text)
        {
            return item.Element(field).Value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Great-circle distance between two points, by the haversine formula.
        /// </summary>
        private static double DistanceMiles(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double dLatitude = ToRadians(latitude2 - latitude1);
            double dLongitude = ToRadians(longitude2 - longitude1);
            double a = Math.Pow(Math.Sin(dLatitude / 2), 2)
                + Math.Cos(ToRadians(latitude1)) * Math.Cos(ToRadians(latitude2)) * Math.Pow(Math.Sin(dLongitude / 2), 2);
            return 2 * EarthRadiusMiles * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
