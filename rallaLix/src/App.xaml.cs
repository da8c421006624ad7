using System;
using System.Windows;
using System.Threading;

namespace MellaRa.RallaLix
{
    public partial class App : Application
    {
        /// <summary>
        /// Named mutex visible to every process; only the first owns it, so later ones fail the
        /// wait below.
        /// </summary>
        private static readonly Mutex Mutex = new Mutex(true, "{mellaRa rallaLix V1}");

        public App()
        {
            // Keeps a bound text box's text as typed instead of rewriting it with the reformatted value after each key.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;

            if (!Mutex.WaitOne(TimeSpan.Zero, true))
            {
                MessageBox.Show("Application is already running");

                // Shuts down the current application instance.
                Application.Current.Shutdown();
            }
        }
    }
}
