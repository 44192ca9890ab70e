using Windows.UI.Xaml.Controls;

namespace GovDataVisApp.Views
{
    /// <summary>
    /// The search box that opens where the map was tapped.
    /// </summary>
    public sealed partial class SearchSelection : UserControl
    {
        public SearchSelection()
        {
            this.InitializeComponent();
        }
    }
}
