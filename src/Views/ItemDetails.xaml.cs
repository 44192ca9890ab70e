using Windows.UI.Xaml.Controls;

namespace GovDataVisApp.Views
{
    /// <summary>
    /// The details of the pin that was tapped.
    /// </summary>
    public sealed partial class ItemDetails : UserControl
    {
        public ItemDetails()
        {
            this.InitializeComponent();
        }
    }
}
