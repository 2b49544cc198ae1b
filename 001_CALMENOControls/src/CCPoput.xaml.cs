    /*
     * Shows a message in a small borderless popup window that closes on any mouse click or after
     * three seconds. The constructor that takes a message and title fills the bound Message and
     * Title properties. It also raises a process-wide counter and writes it into the count
     * element, so each such popup shows its running number. Show wraps the control in a new
     * Window. A background thread then passes the close back to the application's dispatcher,
     * because a Window may only be used from the UI thread that owns it.
     */
    using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CALMENO.Controls
{
    /// <summary>
    /// CCPoput.xaml 的交互逻辑
    /// </summary>
    public partial class CCPoput : UserControl
    {
        #region Dependency属性
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(CCPoput), new PropertyMetadata( string.Empty));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(CCPoput), new PropertyMetadata("Popup"));
        #endregion
        #region 属性
        /// <summary>
        /// Static, so every popup shares it, and only the message-and-title constructor raises it;
        /// the parameterless constructor leaves it unchanged.
        /// </summary>
        public static int PropTimes;
        public CCPoput()
        {
            InitializeComponent();
        }
        public CCPoput(string message, string title)
        {
            InitializeComponent();
            this.Message = message;
            this.Title = title;
            PropTimes++;
            this.count.Text = PropTimes.ToString();
        }
        public string Message { get => (string)GetValue(MessageProperty); set => SetValue(MessageProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        #endregion
        #region 内部方法
        public void Show()
        {
            // WPF accepts AllowsTransparency set to true only together with WindowStyle.None, so
            // the two settings are kept together here.
            Window window = new Window
            {
                Content = this,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                SizeToContent = SizeToContent.WidthAndHeight,
                MinHeight = 100,
                MinWidth = 200,
                Title = this.Title,
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
            };
            window.MouseDown += W_MouseDown;
            window.Show();
            // The worker sleeps 3000 ms off the UI thread, then Invoke runs Close on the
            // dispatcher; the window travels in as the thread argument.
            Thread thd = new Thread(new ParameterizedThreadStart((o) =>
            {
                Thread.Sleep(3000);
                var parent = o as Window;
                Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    parent?.Close();
                }));
            }));
            thd.Start(window);
        }

        /// <summary>
        /// Any mouse button pressed anywhere on the window closes it at once, before the timer
        /// fires.
        /// </summary>
        private void W_MouseDown(object sender, MouseButtonEventArgs e)
        {
            (sender as Window)?.Close();
        }
        #endregion
    }
}
