/*
 * Holds the text, point and radius of a map search, and each setter stores its value and then
 * raises PropertyChanged with that property's name, so bindings see every change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GovDataVisApp.Models
{
    /// <summary>
    /// The search that the user sets up after tapping the map: what to look for, where, and how
    /// many miles around that point.
    /// </summary>
    public class MapQuery : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so Text reads as an empty string until something sets it.
        /// </summary>
        private string _text = String.Empty;
        private double _latitude;
        private double _longitude;
        private double _radius;

        public string Text
        {
            get { return _text; }
            // Raises the event on every set, even when the new value equals the old.
            set { _text = value; NotifyPropertyChanged(); }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; NotifyPropertyChanged(); }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; NotifyPropertyChanged(); }
        }

        public double Radius
        {
            get { return _radius; }
            set { _radius = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so setting Radius
        /// raises "Radius".
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // Reading the handler once means a subscriber removed after the null check cannot
            // leave a null delegate to call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
