    /*
     * Wraps a slider in a user control whose integer BackgroundValue binds two-way by default and,
     * through a change callback, moves the Slider to the bound number.
     */
    using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// CCSwitcher.xaml 的交互逻辑
    /// </summary>
    public partial class CCSwitcher : UserControl
    {
        /// <summary>
        /// The default is 0, and the callback runs only when the value actually changes, so setting
        /// the same number again does not move the slider.
        /// </summary>
        public static readonly DependencyProperty BackgroundValueProperty =
            DependencyProperty.Register("BackgroundValue", typeof(int), typeof(CCSwitcher), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnValueChanged)));
        public CCSwitcher()
        {
            InitializeComponent();
        }

        public bool Reversal { set; get; }
        public int BackgroundValue { get => (int)GetValue(BackgroundValueProperty); set => SetValue(BackgroundValueProperty, value); }
        /// <summary>
        /// 绑定的值改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CCSwitcher ctl)
            {
                // If the new value's text does not parse as an int, the slider keeps its current
                // position.
                if (int.TryParse(e.NewValue.ToString(), out int r))
                {
                    ctl.Slider.Value = r;                  
                }
            }
        }

    }
}
