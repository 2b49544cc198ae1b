/*
 * Runs a WPF part control that shows a connection state and animates current moving along one of
 * two paths. Changing the State dependency property moves the control from its old state to its
 * new one: it shows or hides the main canvas and a disabled image, swaps the line and grid fills
 * between enabled and disabled brushes, and starts or stops the warning storyboard through a flag
 * table. Every 500 ms, while AcCurrent is not None, a dispatcher timer adds a small flash element
 * that travels along the flattened charge or discharge path for one second. When a flash finishes,
 * it is dequeued and removed from the canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CALMENO.Controls.Mods;

namespace CALMENO.Controls.Parts
{
    public partial class Ac2
    {
        /// <summary>
        /// Defaults to Disconnected. The callback runs only when the value actually changes, so
        /// this code sets no brushes for the default state.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(PartState), typeof(Ac2),
                new PropertyMetadata(PartState.Disconnected, OnStateChanged));

        /// <summary>
        /// Has no change callback. The timer reads this value on each tick to decide whether to add
        /// a flash and which path it follows.
        /// </summary>
        public static readonly DependencyProperty AcCurrentProperty =
            DependencyProperty.Register("AcCurrent", typeof(CurState), typeof(Ac2),
                new PropertyMetadata(CurState.None));

        private readonly LinearGradientBrush _lineEnableBrush;
        private readonly LinearGradientBrush _lineDisableBrush;
        private readonly LinearGradientBrush _gridEnableBrush;
        private readonly LinearGradientBrush _gridDisableBrush;
        private readonly Storyboard _warring;
        private readonly PathGeometry _chargePath;
        private readonly PathGeometry _dischargePath;
        /// <summary>
        /// Records whether each storyboard is running, so repeated requests to switch it on or off
        /// do nothing. Only the warning storyboard is registered.
        /// </summary>
        private readonly Dictionary<Storyboard, bool> _storyFlg = new();
        /// <summary>
        /// Holds the flashes in the order they were added. Every flash animation lasts the same one
        /// second and starts in tick order, so the oldest entry is always the next one to finish.
        /// </summary>
        private readonly Queue<Flash> _curobjs = new();

        public Ac2()
        {
            InitializeComponent();

            _lineDisableBrush = FindResource("LineDisableBrush") as LinearGradientBrush;
            _lineEnableBrush = FindResource("LineEnableBrush") as LinearGradientBrush;
            _gridDisableBrush = FindResource("GridDisableBrush") as LinearGradientBrush;
            _gridEnableBrush = FindResource("GridEnableBrush") as LinearGradientBrush;
            _warring = FindResource("Warring") as Storyboard;
            // Throws if the Warring resource is not a Storyboard. Otherwise it registers the
            // storyboard as not running.
            _storyFlg.Add(_warring ?? throw new InvalidOperationException(), false);

            // Flattened once here so each tick reuses the polyline geometry instead of rebuilding
            // it.
            _chargePath = Charger.Data.GetFlattenedPathGeometry();
            _dischargePath = DisCharger.Data.GetFlattenedPathGeometry();

            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            timer.Tick += Timer_Tick;
            timer.Start();
            // Stopped while the control is out of the visual tree, so the dispatcher does not hold it.
            Unloaded += (s, e) => timer.Stop();
            // Restarts the timer when the control re-enters the visual tree. On the first load the
            // timer is already running from the call above.
            Loaded += (s, e) => timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // When the current is None, no new flash is added, but flashes already moving finish
            // their run and are removed as usual.
            if (AcCurrent == CurState.None) return;

            var flash = new Flash { Width = 4.5, Height = 9 };
            var sb = new Storyboard();

            // Any value other than Charge or Discharge throws here, inside the dispatcher's tick
            // handler.
            PathGeometry pg = AcCurrent switch
            {
                CurState.Discharge => _dischargePath,
                CurState.Charge => _chargePath,
                _ => throw new ArgumentOutOfRangeException()
            };

            // The flash is queued before its storyboard begins, so the Completed handler always
            // has an entry to dequeue.
            _curobjs.Enqueue(flash);
            MainCanvas.Children.Add(flash);

            sb.Completed += Sb_Completed;

            // X and Y are animated separately from the same geometry and duration so they stay in
            // step. They drive Canvas.Left and Canvas.Top, so the flash's top-left corner follows
            // the path.
            var ax = new DoubleAnimationUsingPath
            {
                PathGeometry = pg,
                Duration = TimeSpan.FromSeconds(1),
                Source = PathAnimationSource.X
            };
            Storyboard.SetTarget(ax, flash);
            Storyboard.SetTargetProperty(ax, new PropertyPath("(Canvas.Left)"));
            sb.Children.Add(ax);

            var ay = new DoubleAnimationUsingPath
            {
                PathGeometry = pg,
                Duration = TimeSpan.FromSeconds(1),
                Source = PathAnimationSource.Y
            };
            Storyboard.SetTarget(ay, flash);
            Storyboard.SetTargetProperty(ay, new PropertyPath("(Canvas.Top)"));
            sb.Children.Add(ay);

            sb.Begin();
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            // Removes the oldest flash rather than the one belonging to the storyboard that raised
            // the event. This is correct only because all durations are equal. For example,
            // flashes started at 0 s and 0.5 s complete at 1.0 s and 1.5 s, in queue order.
            var fl = _curobjs.Dequeue();
            MainCanvas.Children.Remove(fl);
        }

        public PartState State
        {
            get => (PartState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Handled as old-to-new pairs. The outer switch undoes what the old state set, and the
            // inner switch applies what the new state needs. An undefined enum value on either
            // side throws.
            if (d is Ac2 ccp && e.NewValue is PartState newVal && e.OldValue is PartState oldVal && newVal != oldVal)
                switch (oldVal)
                {
                    case PartState.Unsupported:
                        // Leaving Unsupported always makes the canvas visible again before the
                        // target look is applied.
                        ccp.MainCanvas.Visibility = Visibility.Visible;
                        switch (newVal)
                        {
                            case PartState.Connected:
                                ccp.DisableImg.Visibility = Visibility.Collapsed;
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                break;
                            case PartState.Disconnected:
                                ccp.DisableImg.Visibility = Visibility.Visible;
                                ccp.Grid.Fill = ccp._gridDisableBrush;
                                ccp.Line.Fill = ccp._lineDisableBrush;
                                break;
                            case PartState.Warning:
                                ccp.DisableImg.Visibility = Visibility.Collapsed;
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                ccp.SwitchWarringStory(ccp._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        break;
                    case PartState.Connected:
                        switch (newVal)
                        {
                            case PartState.Unsupported:
                                // Only hides the canvas and leaves the brushes as they are.
                                // Leaving Unsupported later restores them.
                                ccp.MainCanvas.Visibility = Visibility.Collapsed;
                                break;
                            case PartState.Disconnected:
                                ccp.DisableImg.Visibility = Visibility.Visible;
                                ccp.Grid.Fill = ccp._gridDisableBrush;
                                ccp.Line.Fill = ccp._lineDisableBrush;
                                break;
                            case PartState.Warning:
                                // The disabled image is not touched, because the transitions in
                                // this method that enter Connected also collapse it.
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                ccp.SwitchWarringStory(ccp._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        break;
                    case PartState.Disconnected:
                        // Leaving Disconnected always collapses the disabled image, even when the
                        // new state is Unsupported.
                        ccp.DisableImg.Visibility = Visibility.Collapsed;
                        switch (newVal)
                        {
                            case PartState.Unsupported:
                                ccp.MainCanvas.Visibility = Visibility.Collapsed;
                                break;
                            case PartState.Connected:
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                break;
                            case PartState.Warning:
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                ccp.SwitchWarringStory(ccp._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        break;
                    case PartState.Warning:
                        // Leaving Warning always stops the warning animation before the new look
                        // is applied.
                        ccp.SwitchWarringStory(ccp._warring, false);
                        switch (newVal)
                        {
                            case PartState.Unsupported:
                                ccp.MainCanvas.Visibility = Visibility.Collapsed;
                                break;
                            case PartState.Connected:
                                ccp.Grid.Fill = ccp._gridEnableBrush;
                                ccp.Line.Fill = ccp._lineEnableBrush;
                                break;
                            case PartState.Disconnected:
                                ccp.Grid.Fill = ccp._gridDisableBrush;
                                ccp.Line.Fill = ccp._lineDisableBrush;
                                ccp.DisableImg.Visibility = Visibility.Visible;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
        }

        private void SwitchWarringStory(Storyboard sb, bool on)
        {
            // The flag check makes repeated calls harmless: Begin runs only when the storyboard is
            // not marked as running.
            if (on && !_storyFlg[sb])
            {
                sb.Begin();
                _storyFlg[sb] = true;
            }

            // Stop runs only when the storyboard is marked as running. The flag is then cleared so
            // a later Warning can begin it again.
            if (!on && _storyFlg[sb])
            {
                _warring.Stop();
                _storyFlg[sb] = false;
            }
        }

        /// <summary>
        /// Changes take effect at the next timer tick, within 500 ms.
        /// </summary>
        public CurState AcCurrent
        {
            get => (CurState)GetValue(AcCurrentProperty);
            set => SetValue(AcCurrentProperty, value);
        }
    }
}
