/*
 * Pairs static lists of hours 0–23 and minutes 0–59 with a user control that holds the selected
 * hour and minute as int dependency properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    public static class TimeSelecterResource
    {
        public static readonly List<int> Hours;
        public static readonly List<int> Minutes;

        /// <summary>
        /// Runs once before first use: Hours gets 24 entries, 0 to 23, and Minutes gets 60 entries,
        /// 0 to 59.
        /// </summary>
        static TimeSelecterResource()
        {
            Hours = new List<int>();
            Minutes = new List<int>();
            for (int i = 0; i < 24; i++)
            {
                Hours.Add(i);
            }
            for (int i = 0; i < 60; i++)
            {
                Minutes.Add(i);
            }
        }
    }

    /// <summary>
    /// TimeSelecter.xaml 的交互逻辑
    /// </summary>
    public partial class TimeSelecter : UserControl
    {
        public TimeSelecter()
        {
            InitializeComponent();
        }

        public int SelectedHour
        {
            get => (int)GetValue(SelectedHourProperty);
            set => SetValue(SelectedHourProperty, value);
        }

        /// <summary>
        /// The default is 0 and there is no range check, so any int, including 24 or -1, is stored
        /// as given.
        /// </summary>
        public static readonly DependencyProperty SelectedHourProperty =
            DependencyProperty.Register("SelectedHour", typeof(int), typeof(TimeSelecter),
                new PropertyMetadata(0));

        public int SelectedMinute
        {
            get => (int)GetValue(SelectedMinuteProperty);
            set => SetValue(SelectedMinuteProperty, value);
        }

        /// <summary>
        /// Plain PropertyMetadata leaves bindings one-way by default; a binding must set
        /// Mode=TwoWay to receive the chosen minute.
        /// </summary>
        public static readonly DependencyProperty SelectedMinuteProperty =
            DependencyProperty.Register("SelectedMinute", typeof(int), typeof(TimeSelecter),
                new PropertyMetadata(0));
    }
}
