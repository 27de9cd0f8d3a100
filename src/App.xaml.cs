/*
 * Sets up the Silverlight application. The constructor wires the startup, exit and
 * unhandled-exception handlers, then loads App.xaml. On startup a new MainPage becomes the root
 * visual. When no debugger is attached, unhandled exceptions are marked handled and reported on
 * the dispatcher by throwing a JavaScript Error in the host page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace SilverlightApplication1
{
    public class App : Application
    {
        /// <summary>
        /// Guards InitializeComponent so App.xaml is loaded at most once per instance.
        /// </summary>
        private bool _contentLoaded;

        public App()
        {
            Startup += Application_Startup;
            Exit += Application_Exit;
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!Debugger.IsAttached)
            {
                // Marking the exception handled stops it propagating further, and BeginInvoke
                // queues the report to run after this handler returns.
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate() {
                    ReportErrorToDOM(e);
                });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMessage = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n, so the text
                // can sit inside the double-quoted JavaScript string passed to Eval.
                errorMessage = errorMessage.Replace('"', '\'').Replace("\r\n", @"\n");
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMessage + "\");");
            }
            catch (Exception)
            {
            }
        }

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/SilverlightApplication1;component/App.xaml", UriKind.Relative));
            }
        }
    }
}
