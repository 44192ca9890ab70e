using System;
using Bing.Maps;
using GovDataVisApp.Models;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace GovDataVisApp.Converters
{
    // Places a result's pin at its latitude and longitude
    public class LocationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, string language)
        {
            // Before the pin has its result the position is left unset.
            MapSearchResult result = value as MapSearchResult;
            if (result == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return new Location(result.Latitude, result.Longitude);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
