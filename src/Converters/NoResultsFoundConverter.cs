/*
 * Turns any bound value into a boolean that is true only when the shared map search view model is
 * idle, has completed a query and holds zero results. The bound value itself is ignored, and the
 * view model is taken from App.MapSearch on first access and kept.
 */
using System;
using GovDataVisApp.ViewModels;
using Windows.UI.Xaml.Data;

namespace GovDataVisApp.Converters
{
    // Shows no results found
    public class NoResultsFoundConverter : IValueConverter
    {
        private MapSearchViewModel _mapSearch = null;

        public object Convert(object value, Type targetType,
            object parameter, string language)
        {
            return !MapSearch.IsWorking
                && MapSearch.QueryComplete
                    && MapSearch.SearchResults.Count == 0;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, string language)
        {
            // Works one way only: the result cannot be converted back.
            throw new NotSupportedException();
        }

        public MapSearchViewModel MapSearch
        {
            get
            {
                if (_mapSearch == null)
                {
                    _mapSearch = App.MapSearch;
                }
                
                return _mapSearch;
            }
        }
    }
}
