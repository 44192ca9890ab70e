/*
 * Starts the XAML application from the process entry point by handing the framework a callback
 * that constructs the App object.
 */
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace GovDataVisApp
{
    public static class Program
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        static void Main(string[] args)
        {
            // The lambda ignores its parameter p and only constructs App, which the framework
            // calls during startup.
            Windows.UI.Xaml.Application.Start((p) => new App());
        }
    }
}
