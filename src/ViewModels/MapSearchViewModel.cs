using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Linq;
using GovDataVisApp.Commands;
using GovDataVisApp.Models;

namespace GovDataVisApp.ViewModels
{
    public class MapSearchViewModel : INotifyPropertyChanged
    {
        // BaseAddressUrl 
        private string _baseAddressUrl;

        // Commands
        private ICommand _loadSearchResults;

        // Data model
        private MapQuery _query;
        private bool _isWorking = false;
        private bool _queryComplete = false;
        private MapSearchResult _selectedResult = null;

        /// <summary>
        /// Commands and the collection are created here so bindings find non-null values when the
        /// view first reads them.
        /// </summary>
        public MapSearchViewModel()
        {
            SearchResults = new ObservableCollection<MapSearchResult>();
            IsWorking = false;

            // Initialize commands
            _loadSearchResults = new DelegateCommand(LoadGeoSearchApiResults);

            _query = new MapQuery();
        }

        public string BaseAddressUrl
        {
            get { return _baseAddressUrl; }
            set { _baseAddressUrl = value; NotifyPropertyChanged();  }
        }

        public bool IsWorking
        {
            get { return _isWorking; }
            set { _isWorking = value; NotifyPropertyChanged(); }
        }

        public bool QueryComplete
        {
            get { return _queryComplete; }
            set { _queryComplete = value; NotifyPropertyChanged(); }
        }

        public ICommand LoadSearchResults
        {
            get { return _loadSearchResults; }
        }

        public MapQuery Query
        {
            get { return _query; }
            set { _query = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The caller's member name is filled in by the compiler, so each setter raises the change
        /// for its own property name.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // Copying the handler first keeps a concurrent unsubscribe from leaving a null between
            // the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public MapSearchResult SelectedResult
        {
            get
            {
                return _selectedResult;
            }
            set
            {
                _selectedResult = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// This method calls the geographic search API and populates an observable data collection (SearchResults) with the results.
        /// </summary>
        private async void LoadGeoSearchApiResults(object parameter)
        {
            // Each run clears the old results first, so the map only ever shows the points from
            // the latest search.
            try
            {
                SearchResults.Clear();
                this.IsWorking = true;
                this.QueryComplete = false;

                // Initialize httpclient
                var httpClient = new HttpClient();

                // Define client base address and format
                httpClient.BaseAddress = new Uri(this.BaseAddressUrl);
                // Asks the service for XML, which the parsing below expects.
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/xml"));

                // Request data
                HttpResponseMessage response =
                  await httpClient.GetAsync(String.Format(CultureInfo.InvariantCulture, "/api/Items?text={0}&latitude={1}&longitude={2}&radius={3}",
                  Uri.EscapeDataString(this.Query.Text), this.Query.Latitude, this.Query.Longitude, this.Query.Radius));

                // The response status is not checked; an error body is parsed as XML like any
                // other reply.
                using (Stream content = await response.Content.ReadAsStreamAsync())
                {
                    // Load the Stream into an XDocument
                    XDocument xDoc = XDocument.Load(content);
                    // Element names are looked up in the root's default namespace, so results in
                    // any other namespace are not found.
                    XNamespace ns = xDoc.Root.GetDefaultNamespace();

                    // Extract the attributes for each of the Search Result items being returned from the agency
                    IEnumerable<XElement> resultElements = xDoc.Descendants(ns + "SearchResult");

                    // Look at each one of the Search Results and extract each of the Properties we want to display and add it to our Observable Collection
                    foreach (XElement res in resultElements)
                    {
                        SearchResults.Add(new MapSearchResult
                        {
                            Title = res.Descendants(ns + "Title").First().Value,
                            Description = res.Descendants(ns + "Description").First().Value,
                            Latitude = Convert.ToDouble(res.Descendants(ns + "Latitude").First().Value, CultureInfo.InvariantCulture),
                            Longitude = Convert.ToDouble(res.Descendants(ns + "Longitude").First().Value, CultureInfo.InvariantCulture)
                        });
                    }
                }
            }
            catch (Exception)
            {
                // A failed request or an unreadable reply ends the search with the results read so
                // far; nothing can catch an exception rethrown from an async void method.
            }
            finally
            {
                // Runs on success or failure, so the busy flag is always cleared and completion is
                // always signalled.
                this.QueryComplete = true;
                this.IsWorking = false;
            }
        }

        public ObservableCollection<MapSearchResult> SearchResults { get; private set; }
    }
}
