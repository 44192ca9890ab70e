using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using GovDataVisApp.ViewModels;

using Bing.Maps;
using Windows.System;
using GovDataVisApp.Models;

namespace GovDataVisApp
{
	public sealed partial class MainPage : Page
	{
		public MainPage()
		{
			// The DataContext is set before InitializeComponent so the bindings declared in XAML
			// resolve against the shared view model from the start.
			this.DataContext = App.MapSearch;
			this.InitializeComponent();
		}

		private MapSearchViewModel _viewModel { get { return this.DataContext as MapSearchViewModel; } }

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
		}

		// When a user taps on the page, it's determined if the user tapped a pin.
		// If not, a popup window for inputting a new query is displayed.
		private void myMap_Tapped(object sender, TappedRoutedEventArgs e)
		{
			// Get the data context for what was tapped
			MapSearchResult result = CurrentResult(e.OriginalSource as FrameworkElement);

			// Taps on a pin, or taps made while a search is running, don't open the search box.
			if (result == null && !_viewModel.IsWorking)
			{
				Point currentPosition = e.GetPosition(myMap);
				Location location = new Location();

				// If the point can't be turned into a location, the default Location is left in
				// place.
				myMap.TryPixelToLocation(currentPosition, out location);

				_viewModel.Query.Text = string.Empty;
				// Each new tap resets the query to an empty text and a radius of 20.
				_viewModel.Query.Radius = 20;
				_viewModel.Query.Latitude = location.Latitude;
				_viewModel.Query.Longitude = location.Longitude;

				searchInput.HorizontalOffset = currentPosition.X;
				searchInput.VerticalOffset = currentPosition.Y;

				// Only one popup is open at a time; the details popup closes before the search box
				// opens.
				if (itemDetails.IsOpen) {
					itemDetails.IsOpen = false;
				}

				if (!searchInput.IsOpen)
				{
					searchInput.IsOpen = true;
				}
			}
		}

		// When a pin is clicked, the ViewModel's SelectedResult
		// property is updated.
		private void pushpin_Clicked(object sender, PointerRoutedEventArgs e)
		{
			Point position = e.GetCurrentPoint(myMap).Position;
			_viewModel.SelectedResult = CurrentResult(e.OriginalSource as FrameworkElement);

			// The details popup is offset 100 left and 160 up from the pointer, so a press at
			// (300, 400) places it at (200, 240).
			itemDetails.HorizontalOffset = position.X - 100;
			itemDetails.VerticalOffset = position.Y - 160;

			if (searchInput.IsOpen)
			{
				searchInput.IsOpen = false;
			}

			if (!itemDetails.IsOpen)
			{
				itemDetails.IsOpen = true;
			}
		}

		// Gets the current pushpin's data context (which is an item from the collection).
		private MapSearchResult CurrentResult(FrameworkElement element)
		{
			if (element == null)
			{
				return null;
			}

			return element.DataContext as MapSearchResult;
		}
	}
}
