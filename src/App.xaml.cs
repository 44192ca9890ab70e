using GovDataVisApp.ViewModels;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices.WindowsRuntime;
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
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace GovDataVisApp
{
	sealed partial class App : Application
	{
		#region Singleton/Static properties

		/// <summary>
		/// Every search request is built against this base address, which is handed to the shared
		/// view model when it is first created.
		/// </summary>
		private const string _baseAddress = "http://api.example/";

		private static MapSearchViewModel _mapSearch = null;
		/// <summary>
		/// One view model instance is shared by the page and the converter, so both see the same
		/// query state and results.
		/// </summary>
		public static MapSearchViewModel MapSearch
		{
			// Created lazily on first access; later calls always return that same instance.
			get { return _mapSearch ?? (_mapSearch = new MapSearchViewModel() { BaseAddressUrl = _baseAddress }); }
		}

		#endregion

		public App()
		{
			InitializeComponent();
			this.Suspending += OnSuspending;
		}

		/// <summary>
		/// Invoked when the application is launched normally by the end user.  Other entry points
		/// will be used when the application is launched to open a specific file, to display
		/// search results, and so forth.
		/// </summary>
		/// <param name="args">Details about the launch request and process.</param>
		protected override void OnLaunched(LaunchActivatedEventArgs args)
		{
			// Do not repeat app initialization when the Window already has content,
			// just ensure that the window is active

			Frame rootFrame = Window.Current.Content as Frame;

			// A new Frame is only created when the window has no content yet, so a second launch
			// reuses the existing one.
			if (rootFrame == null)
			{
				// Create a Frame to act as the navigation context and navigate to the first page
				rootFrame = new Frame();

				// Place the frame in the current Window
				Window.Current.Content = rootFrame;
			}

			if (rootFrame.Content == null)
			{
				// When the navigation stack isn't restored navigate to the first page,
				// configuring the new page by passing required information as a navigation
				// parameter
				if (!rootFrame.Navigate(typeof(MainPage), args.Arguments))
				{
					// Navigate returns false when the page can't be created; launching cannot
					// continue without a first page.
					throw new Exception("Failed to create initial page");
				}
			}
			// Ensure the current window is active
			Window.Current.Activate();
		}

		private void OnSuspending(object sender, SuspendingEventArgs e)
		{
			// Nothing is saved on suspend, so the deferral is completed straight away.
			var deferral = e.SuspendingOperation.GetDeferral();
			deferral.Complete();
		}
	}
}
