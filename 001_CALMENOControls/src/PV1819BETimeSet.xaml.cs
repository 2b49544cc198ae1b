/*
 * Hosts a XAML-defined layout and exposes Time, an int dependency property that takes part in WPF
 * binding and change callbacks.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// PV1819BETimeSet.xaml 的交互逻辑
    /// </summary>
    public partial class PV1819BETimeSet : UserControl
    {
        /// <summary>
        /// Default 0; two-way by default, so bindings on Time update their source without
        /// Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register(
        nameof(Time),
        typeof(int),
        typeof(PV1819BETimeSet),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTimeChanged));
        public PV1819BETimeSet()
        {
            InitializeComponent();
        }
        public int Time
        {
            private get => (int)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as cast gives null for any other type, and the check below then skips it.
            PV1819BETimeSet textControl = d as PV1819BETimeSet;
            if (textControl != null)
            {
                if (e.NewValue is int val) textControl.Time = val;
            }
        }
    }
}
