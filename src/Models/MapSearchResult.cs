namespace GovDataVisApp.Models
{
    /// <summary>
    /// One item that the search API returned; each is shown as a pin on the map.
    /// </summary>
    public class MapSearchResult
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
