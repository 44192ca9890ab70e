using Windows.UI.Xaml.Controls;

namespace GovDataVisApp.Views
{
    /// <summary>
    /// The notice shown when a search finds nothing.
    /// </summary>
    public sealed partial class NoResultsFound : UserControl
    {
        public NoResultsFound()
        {
            this.InitializeComponent();
        }
    }
}
