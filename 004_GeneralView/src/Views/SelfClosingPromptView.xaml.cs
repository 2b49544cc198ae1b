/*
 * Shows a prompt window, owned by the main window, whose text comes from the ShowContent
 * dependency property and which closes itself after about five seconds. A one-second
 * DispatcherTimer started in the constructor raises Counter on the UI thread, and Counter counts
 * the ticks and closes the window on the fifth.
 */
using System;
using System.Windows;
using System.Windows.Threading;
namespace GeneralView.Views
{
    /// <summary>
    /// SelfClosingPromptView.xaml 的交互逻辑
    /// </summary>
    public partial class SelfClosingPromptView : Window
    {
        public static readonly DependencyProperty ShowContentProperty =
         DependencyProperty.Register(nameof(ShowContent), typeof(string), typeof(SelfClosingPromptView), new PropertyMetadata(string.Empty));
        public string ShowContent
        {
            get { return (string)GetValue(ShowContentProperty); }
            set { SetValue(ShowContentProperty, value); }
        }
        private readonly DispatcherTimer _timer;
        private int _count = 0;
        public SelfClosingPromptView()
        {
            InitializeComponent();

            _timer = new DispatcherTimer {Interval= TimeSpan.FromSeconds(1) };
            _timer.Tick += Counter;
            _timer.Start();

            this.Owner = Application.Current.MainWindow;
        }

        private void Counter(object sender, EventArgs e)
        {
            _count++;
            // On the fifth tick the timer is stopped before the window closes, so it raises no
            // more ticks once the window is closed.
            if (_count >= 5)
            {
                _timer.Stop();
                this.Close();
            }
        }
    }
}
