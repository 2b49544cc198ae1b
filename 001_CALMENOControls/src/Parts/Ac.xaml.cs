/*
 * A WPF control that shows one part's connection state and, while a current direction is set,
 * sends small Flash elements along one of two paths. Setting State runs OnStateChanged, which
 * looks at both the old and the new state to swap brushes, show or hide DisableImg and MainCanvas,
 * and start or stop the Warring storyboard through SwitchWarringStory. A DispatcherTimer polls
 * AcCurrent every 500 ms and, for Charge or Discharge, adds a Flash to MainCanvas and to a queue,
 * then moves it along a flattened path for one second. Each storyboard's Completed handler removes
 * the oldest queued Flash from the canvas.
 */
using CALMENO.Controls.Mods;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace CALMENO.Controls.Parts
{
    /// <summary>
    /// Interaction logic for Ac.xaml
    /// </summary>
    public partial class Ac
    {
        /// <summary>
        /// The default is Disconnected, and WPF runs no change callback for a default value, so the
        /// control starts with whatever look its XAML sets.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register(nameof(State), typeof(PartState), typeof(Ac),
                new PropertyMetadata(PartState.Disconnected, OnStateChanged));

        /// <summary>
        /// The four brushes are looked up once in the constructor and shared by every state
        /// transition.
        /// </summary>
        private readonly LinearGradientBrush _lineEnableBrush;
        private readonly LinearGradientBrush _lineDisableBrush;
        private readonly LinearGradientBrush _gridEnableBrush;
        private readonly LinearGradientBrush _gridDisableBrush;
        /// <summary>
        /// Records whether each storyboard is running. Only _warring is added, so
        /// SwitchWarringStory's indexer would throw KeyNotFoundException for any other storyboard.
        /// </summary>
        private readonly Dictionary<Storyboard, bool> _storyFlg = new Dictionary<Storyboard, bool>();
        private readonly Storyboard _warring;
        /// <summary>
        /// Flashes in flight, in the order they were started; Sb_Completed removes them from the
        /// front.
        /// </summary>
        private readonly Queue<Flash> _curobjs = new Queue<Flash>();
        /// <summary>
        /// Both geometries are built once from the XAML paths Charger and DisCharger and reused for
        /// every flash.
        /// </summary>
        private readonly PathGeometry _chargePath;
        private readonly PathGeometry _dischargePath;

        public Ac()
        {
            InitializeComponent();
            _lineDisableBrush = FindResource("LineDisableBrush") as LinearGradientBrush;
            _lineEnableBrush = FindResource("LineEnableBrush") as LinearGradientBrush;
            _gridDisableBrush = FindResource("GridDisableBrush") as LinearGradientBrush;
            _gridEnableBrush = FindResource("GridEnableBrush") as LinearGradientBrush;
            _warring = FindResource("Warring") as Storyboard;
            _storyFlg.Add(_warring ?? throw new InvalidOperationException(), false);
            _chargePath = Charger.Data.GetFlattenedPathGeometry();
            _dischargePath = DisCharger.Data.GetFlattenedPathGeometry();
            // The timer runs while the control is in the visual tree, so the dispatcher does not
            // hold it once it is removed.
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            // DispatcherTimer ticks on the UI thread, so Timer_Tick can change MainCanvas
            // directly.
            timer.Tick += Timer_Tick;
            timer.Start();
            Unloaded += (s, e) => timer.Stop();
            Loaded += (s, e) => timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // With None, no new flashes start, but those already moving finish and are removed.
            if (AcCurrent != CurState.None)
            {
                // One flash per 500 ms tick, each living one second, so about two flashes are on
                // the path at once.
                var flash = new Flash { Width = 4.5, Height = 9 };
                var sb = new Storyboard();
                PathGeometry pg;
                switch (AcCurrent)
                {
                    case CurState.Discharge:
                        pg = _dischargePath;
                        break;
                    case CurState.Charge:
                        pg = _chargePath;
                        break;
                    // Any AcCurrent other than None, Charge or Discharge throws here on the UI
                    // thread.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The enqueue order matches the order the storyboards begin, which Sb_Completed
                // depends on.
                _curobjs.Enqueue(flash);
                MainCanvas.Children.Add(flash);
                sb.Completed += Sb_Completed;
                var animationx = new DoubleAnimationUsingPath
                {
                    PathGeometry = pg,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.X
                };
                // Canvas.Left follows the path's X and Canvas.Top its Y, with the same one-second
                // duration, so the flash traces the path.
                Storyboard.SetTarget(animationx, flash);
                Storyboard.SetTargetProperty(animationx, new PropertyPath("(Canvas.Left)"));
                sb.Children.Add(animationx);
                var animationy = new DoubleAnimationUsingPath
                {
                    PathGeometry = pg,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.Y
                };
                Storyboard.SetTarget(animationy, flash);
                Storyboard.SetTargetProperty(animationy, new PropertyPath("(Canvas.Top)"));
                sb.Children.Add(animationy);
                sb.Begin();
            }
        }

        /// <summary>
        /// Removes the front of the queue instead of the flash owned by sender. This works because
        /// every storyboard lasts one second, so the first one begun is the first to complete, even
        /// after AcCurrent switches paths.
        /// </summary>
        private void Sb_Completed(object sender, EventArgs e)
        {
            var flash = _curobjs.Dequeue();
            MainCanvas.Children.Remove(flash);
        }

        public PartState State
        {
            get => (PartState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only on a real change between two PartState values. The outer switch clears
            // what the old state showed, and the inner switch applies the new state.
            if (d is Ac ac
                && e.NewValue is PartState newState
                && e.OldValue is PartState oldState
                && newState != oldState)
            {
                switch (oldState)
                {
                    // Leaving Unsupported shows MainCanvas again and sets DisableImg and both
                    // brushes, because going into Unsupported only hid the canvas and left them as
                    // they were.
                    case PartState.Unsupported:
                        ac.MainCanvas.Visibility = Visibility.Visible;
                        switch (newState)
                        {
                            case PartState.Connected:
                                ac.DisableImg.Visibility = Visibility.Hidden;
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                break;
                            case PartState.Disconnected:
                                ac.DisableImg.Visibility = Visibility.Visible;
                                ac.Grid.Fill = ac._gridDisableBrush;
                                ac.Line.Fill = ac._lineDisableBrush;
                                break;
                            case PartState.Warning:
                                ac.DisableImg.Visibility = Visibility.Hidden;
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                ac.SwitchWarringStory(ac._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case PartState.Connected:
                        switch (newState)
                        {
                            // Only MainCanvas is hidden here. Brushes and DisableImg keep their
                            // values until the next state reapplies them.
                            case PartState.Unsupported:
                                ac.MainCanvas.Visibility = Visibility.Hidden;
                                break;
                            case PartState.Disconnected:
                                ac.DisableImg.Visibility = Visibility.Visible;
                                ac.Grid.Fill = ac._gridDisableBrush;
                                ac.Line.Fill = ac._lineDisableBrush;
                                break;
                            // Coming from Connected, DisableImg is left as it is. Only the enable
                            // brushes are set again and the warning storyboard is started.
                            case PartState.Warning:
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                ac.SwitchWarringStory(ac._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case PartState.Disconnected:
                        // Hidden first for every target. The Connected and Warning branches then
                        // only set brushes.
                        ac.DisableImg.Visibility = Visibility.Hidden;
                        switch (newState)
                        {
                            case PartState.Unsupported:
                                ac.MainCanvas.Visibility = Visibility.Hidden;
                                break;
                            case PartState.Connected:
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                break;
                            case PartState.Warning:
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                ac.SwitchWarringStory(ac._warring, true);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case PartState.Warning:
                        // The warning storyboard is stopped before any of the new state's visuals
                        // are applied.
                        ac.SwitchWarringStory(ac._warring, false);
                        switch (newState)
                        {
                            case PartState.Unsupported:
                                ac.MainCanvas.Visibility = Visibility.Hidden;
                                break;
                            case PartState.Connected:
                                ac.Grid.Fill = ac._gridEnableBrush;
                                ac.Line.Fill = ac._lineEnableBrush;
                                break;
                            case PartState.Disconnected:
                                ac.Grid.Fill = ac._gridDisableBrush;
                                ac.Line.Fill = ac._lineDisableBrush;
                                ac.DisableImg.Visibility = Visibility.Visible;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The flag makes repeated calls harmless. For example, Warning to Warning never gets here,
        /// and calling on twice begins the storyboard only once.
        /// </summary>
        private void SwitchWarringStory(Storyboard sb, bool on)
        {
            if (on && !_storyFlg[sb])
            {
                sb.Begin();
                _storyFlg[sb] = true;
            }
            if (!on && _storyFlg[sb])
            {
                // Stops _warring, which is the only storyboard ever passed in as sb.
                _warring.Stop();
                _storyFlg[sb] = false;
            }
        }

        /// <summary>
        /// No change callback is registered, so Timer_Tick polls this value. A change takes effect
        /// on the next tick, up to 500 ms later.
        /// </summary>
        public static readonly DependencyProperty AcCurrentProperty =
            DependencyProperty.Register(nameof(AcCurrent), typeof(CurState), typeof(Ac),
                new PropertyMetadata(CurState.None));

        public CurState AcCurrent
        {
            get => (CurState)GetValue(AcCurrentProperty);
            set => SetValue(AcCurrentProperty, value);
        }
    }
}
