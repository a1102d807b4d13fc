/*
 * Hosts a tab control of WebBrowser controls that a worker thread drives, with each public method
 * running its UI work through Dispatcher.Invoke so the caller blocks until the UI thread has done
 * it. CreateTabs has to come before NavigateTabs, because NavigateTabs walks the existing tabs and
 * matches them to pages by position. Each browser's Tag holds a manual-reset wait handle:
 * browser_LoadCompleted sets it, and NavigateTabs resets it and waits on it. PrepareWindow records
 * the window geometry that HasMoved later compares against.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Minotec.BenchmarkUtility;
using System.Threading;

namespace WebBrowser2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Geometry read back from the window after PrepareWindow set it, used as the reference for
        /// HasMoved.
        /// </summary>
        double m_PreparedLeft, m_PreparedTop, m_PreparedWidth, m_PreparedHeight;
        bool m_PreparedLock;

        /// <summary>
        /// Cast target that lets anonymous methods be passed to Dispatcher.Invoke.
        /// </summary>
        delegate void SimpleDelegate();

        public MainWindow()
        {
            InitializeComponent();
            // Starts the workload on its own thread, which then calls back into this window.
            IWorkloadContent content = new WB2Content(this);
            WorkloadTool.RunWorkloadContentThreaded(content);
        }

        /// <summary>
        /// Adds count tabs one at a time on the UI thread; the 300 ms sleep runs on the calling
        /// thread, so count 5 takes at least 1.5 s, and count 0 adds nothing.
        /// </summary>
        public void CreateTabs(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SimpleDelegate)delegate()
                {
                    TabItem item = new TabItem();
                    item.Header = "Tab ";
                    tabControlBrowsers.Items.Add(item);

                    WebBrowser browserControl = new WebBrowser();
                    item.Content = browserControl;

                    // Set up load complete handler
                    browserControl.LoadCompleted += new LoadCompletedEventHandler(browser_LoadCompleted);
                    // Unsignalled at first, and it stays signalled after a load until NavigateTabs
                    // resets it.
                    browserControl.Tag = new System.Threading.EventWaitHandle(false, EventResetMode.ManualReset);

                    tabControlBrowsers.SelectedItem = item;
                });
                System.Threading.Thread.Sleep(300);
            }
        }

        /// <summary>
        /// Runs on the UI thread when a browser finishes a page: it signals that browser's handle
        /// to release the waiting worker, then brings the tab to the front and forces a layout
        /// pass.
        /// </summary>
        private void browser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            WebBrowser b = (WebBrowser)sender;

            // Set event to signal NavigateTabs
            (b.Tag as EventWaitHandle).Set();

            // Select the tab whose browser has changed pages
            TabItem ti = b.Parent as TabItem;
            tabControlBrowsers.SelectedItem = ti;

            ti.InvalidateArrange();
            b.InvalidateArrange();
            ti.UpdateLayout();
        }

        public bool NavigateTabs(string[] pages)
        {
            // Expects one page per tab, as Init sets up by calling CreateTabs(pages.Count())
            // first.
            EventWaitHandle[] completionEvents = new EventWaitHandle[pages.Count()];

            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SimpleDelegate)delegate()
            {
                for (int i = 0; i < tabControlBrowsers.Items.Count; i++)
                {
                    TabItem ti = (TabItem)tabControlBrowsers.Items[i];
                    WebBrowser browser = (WebBrowser)ti.Content;
                    completionEvents[i] = browser.Tag as EventWaitHandle;
                    // Reset before Navigate so that a signal left over from the previous round is
                    // not taken as this load finishing.
                    completionEvents[i].Reset();
                    browser.Navigate(pages[i]);
                }
            });

            // Wait for a maximum of 60 seconds to complete loading all pages; false when they did not
            return WaitHandle.WaitAll(completionEvents, 60000);
        }

        /// <summary>
        /// With windowLock true the tab control is disabled, so the user cannot interact with the
        /// pages.
        /// </summary>
        public void PrepareWindow(double left, double top, double width, double height, string title, bool windowLock)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SimpleDelegate)delegate()
            {
                this.Left = left;
                this.Top = top;
                this.Width = width;
                this.Height = height;
                this.Title = title;
                this.tabControlBrowsers.IsEnabled = !windowLock;

                // Stores the values read back from the window rather than the arguments, so
                // HasMoved compares like with like.
                m_PreparedLeft = this.Left;
                m_PreparedTop = this.Top;
                m_PreparedWidth = this.Width;
                m_PreparedHeight = this.Height;
                m_PreparedLock = windowLock;
            });
        }

        /// <summary>
        /// Returns true only for a window prepared as locked whose position or size no longer
        /// matches exactly; an unlocked window always gives false.
        /// </summary>
        public bool HasMoved()
        {
            bool samePosition = true;
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (SimpleDelegate)delegate()
            {
                samePosition = (this.Left == m_PreparedLeft &&
                    this.Top == m_PreparedTop &&
                    this.Width == m_PreparedWidth &&
                    this.Height == m_PreparedHeight);
            });
            return (m_PreparedLock && !samePosition);
        }
    }
}
