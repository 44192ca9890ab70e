using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GovDataApi;
using GovDataVisApp.ViewModels;
using Xunit;

namespace GovDataVisApp.Tests
{
    /// <summary>
    /// Runs the view model's search against the stand-in search API on a free loopback port.
    /// </summary>
    public class MapSearchTests : IDisposable
    {
        // The point the searches are made around, in Seattle.
        private const double Latitude = 47.6062;
        private const double Longitude = -122.3321;

        private readonly ItemsServer _server;
        private readonly MapSearchViewModel _mapSearch;

        public MapSearchTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string baseAddress = "http://127.0.0.1:" + port + "/";
            _server = new ItemsServer(baseAddress);
            _mapSearch = new MapSearchViewModel() { BaseAddressUrl = baseAddress };
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        // Sets the query as a tap and the search box do, runs the command and waits until it has
        // raised IsWorking true and then false; returns the values it raised.
        private async Task<ConcurrentQueue<bool>> SearchAsync(string text)
        {
            var busy = new ConcurrentQueue<bool>();
            PropertyChangedEventHandler record = (sender, e) =>
            {
                if (e.PropertyName == "IsWorking") busy.Enqueue(_mapSearch.IsWorking);
            };
            _mapSearch.PropertyChanged += record;

            _mapSearch.Query.Text = text;
            _mapSearch.Query.Radius = 20;
            _mapSearch.Query.Latitude = Latitude;
            _mapSearch.Query.Longitude = Longitude;

            _mapSearch.LoadSearchResults.Execute(null);

            var clock = Stopwatch.StartNew();
            while (busy.Count < 2)
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "the search did not end");
                await Task.Delay(20);
            }
            _mapSearch.PropertyChanged -= record;
            return busy;
        }

        [Fact]
        public async Task SearchShowsTheMatchingItemsWithinTheRadius()
        {
            // A locale that writes decimal commas must not change the request or the reply.
            var commaCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            commaCulture.NumberFormat.NumberDecimalSeparator = ",";
            commaCulture.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = commaCulture;

            // Mount Rainier National Park matches but lies outside the radius; Pike Place Market
            // lies inside it but does not match.
            ConcurrentQueue<bool> busy = await SearchAsync("park");

            Assert.Equal(new[] { true, false }, busy);
            Assert.Collection(_mapSearch.SearchResults,
                result =>
                {
                    Assert.Equal("Discovery Park", result.Title);
                    Assert.Equal("Trails and beaches on Magnolia Bluff above Puget Sound", result.Description);
                    Assert.Equal(47.6615, result.Latitude);
                    Assert.Equal(-122.4151, result.Longitude);
                },
                result =>
                {
                    Assert.Equal("Gas Works", result.Title);
                    Assert.Equal("Park on the north shore of Lake Union", result.Description);
                    Assert.Equal(47.6456, result.Latitude);
                    Assert.Equal(-122.3344, result.Longitude);
                });

            // The '#' must reach the API as part of the text.
            await SearchAsync("pier #59");

            Assert.Equal(new[] { "Pike Place Market" }, _mapSearch.SearchResults.Select(result => result.Title));
        }

        [Fact]
        public async Task SearchThatMatchesNothingEndsCompleteWithNoResults()
        {
            await SearchAsync("no such place");

            Assert.True(_mapSearch.QueryComplete);
            Assert.False(_mapSearch.IsWorking);
            Assert.Empty(_mapSearch.SearchResults);

            // With the API gone, the search fails, and ends the same way.
            _server.Dispose();
            await SearchAsync("park");

            Assert.True(_mapSearch.QueryComplete);
            Assert.Empty(_mapSearch.SearchResults);
        }
    }

    public class UtilsTests
    {
        [Fact]
        public void SleepBlocksForAtLeastTheGivenTime()
        {
            var clock = Stopwatch.StartNew();
            Utils.Sleep(200);
            Assert.True(clock.ElapsedMilliseconds >= 200, clock.ElapsedMilliseconds + " ms");
        }
    }
}
