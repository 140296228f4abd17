using System;
using myBoard.Framework;
using System.Windows;
using System.Windows.Threading;
namespace myBoard.App
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Subscribed in the constructor, so errors from startup onward are logged. Handled
            // stays false, so the exception still ends the application after logging.
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            // Catches exceptions from non-UI threads, which the dispatcher event never sees.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, in which case null is logged.
            ExceptionsManager.LogException("myBoard", e.ExceptionObject as Exception, true);
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ExceptionsManager.LogException("myBoard", e.Exception, true);
        }
    }


}
