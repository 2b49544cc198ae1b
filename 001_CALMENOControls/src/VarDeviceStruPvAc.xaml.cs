/*
 * Draws a PV/AC device diagram whose look follows dependency properties. Assigning States copies
 * its fields into the per-part properties. The PV and AC state callbacks then swap brushes, toggle
 * the disabled image and start or stop warning storyboards, which are tracked in a flag map so
 * each Begin or Stop runs only on a real transition. A 500 ms DispatcherTimer spawns Flash
 * elements that travel along path geometries for one second while a current state is not None.
 * Each finished storyboard removes the oldest flash from the canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CALMENO.Controls.Mods;

namespace CALMENO.Controls
{
    public partial class VarDeviceStruPvAc : UserControl
    {
        /// <summary>
        /// Assigning a new VarDevicePartsStates fans its values out to AcState, AcCurState,
        /// PvState, PvCurState and CoreState through OnStatesChanged.
        /// </summary>
        public static readonly DependencyProperty StatesProperty =
            DependencyProperty.Register("States", typeof(VarDevicePartsStates), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(new VarDevicePartsStates(), OnStatesChanged));

        /// <summary>
        /// The default is Disconnected and the callback ignores unchanged values, so until a
        /// different state is set the PV visuals are whatever the markup defines.
        /// </summary>
        public static readonly DependencyProperty PvStateProperty =
            DependencyProperty.Register("PvState", typeof(PartState), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(PartState.Disconnected, OnPvStateChanged));

        /// <summary>
        /// There is no change callback; Timer_Tick reads this on every tick to decide whether to
        /// spawn a PV flash.
        /// </summary>
        public static readonly DependencyProperty PvCurStateProperty =
            DependencyProperty.Register("PvCurState", typeof(CurState), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(CurState.None));

        public static readonly DependencyProperty AcStateProperty =
            DependencyProperty.Register("AcState", typeof(PartState), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(PartState.Disconnected, OnAcStateChanged));

        /// <summary>
        /// Timer_Tick picks the discharge path when this is Discharge and the charge path for any
        /// other non-None value.
        /// </summary>
        public static readonly DependencyProperty AcCurStateProperty =
            DependencyProperty.Register("AcCurState", typeof(CurState), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(CurState.None));

        /// <summary>
        /// Stored without a change callback in this class.
        /// </summary>
        public static readonly DependencyProperty CoreStateProperty =
            DependencyProperty.Register("CoreState", typeof(PartState), typeof(VarDeviceStruPvAc),
                new PropertyMetadata(PartState.Disconnected));

        /// <summary>
        /// Looked up once in the constructor and shared by the PV and AC parts, so both parts use
        /// identical enabled and disabled fills.
        /// </summary>
        private readonly LinearGradientBrush _lineEnableBrush;
        private readonly LinearGradientBrush _lineDisableBrush;
        private readonly LinearGradientBrush _solarEnableBrush;
        private readonly LinearGradientBrush _solarDisableBrush;

        /// <summary>
        /// These are the keys of _storyFlg, so they must be non-null before they are added there.
        /// </summary>
        private readonly Storyboard _pvWarring;
        private readonly Storyboard _acWarring;

        /// <summary>
        /// Tracks whether each warning storyboard is running. SwitchWarringStory uses it to call
        /// Begin or Stop only when the state actually flips.
        /// </summary>
        private readonly Dictionary<Storyboard, bool> _storyFlg = new Dictionary<Storyboard, bool>();

        /// <summary>
        /// Converted once from the XAML paths' Data and reused by every flash animation, because
        /// DoubleAnimationUsingPath needs a PathGeometry.
        /// </summary>
        private readonly PathGeometry _pvDischargePath;
        private readonly PathGeometry _acChargePath;
        private readonly PathGeometry _acDischargePath;

        /// <summary>
        /// Holds the flashes on the canvas in creation order. Sb_Completed removes the head of the
        /// queue rather than the flash that finished, which relies on every animation lasting one
        /// second so that they finish in the order they started.
        /// </summary>
        private readonly Queue<Flash> _curobjs = new Queue<Flash>();

        public VarDeviceStruPvAc()
        {
            // Must run before FindResource and before any named element such as PvDisCharge is
            // used.
            InitializeComponent();

            // FindResource throws if a key is missing; "as" yields null if the resource has
            // another type.
            _lineEnableBrush = FindResource("LineEnableBrush") as LinearGradientBrush;
            _lineDisableBrush = FindResource("LineDisableBrush") as LinearGradientBrush;
            _solarEnableBrush = FindResource("SolarEnableBrush") as LinearGradientBrush;
            _solarDisableBrush = FindResource("SolarDisableBrush") as LinearGradientBrush;

            _pvWarring = FindResource("PvWarring") as Storyboard;
            _acWarring = FindResource("AcWarring") as Storyboard;

            _pvDischargePath = PathGeometry.CreateFromGeometry(PvDisCharge.Data);
            _acChargePath = PathGeometry.CreateFromGeometry(AcCharge.Data);
            _acDischargePath = PathGeometry.CreateFromGeometry(AcDisCharge.Data);

            // A missing storyboard fails construction here with InvalidOperationException. Both
            // start out marked as not running.
            _storyFlg.Add(_pvWarring ?? throw new InvalidOperationException(), false);
            _storyFlg.Add(_acWarring ?? throw new InvalidOperationException(), false);

            // The timer runs while the control is in the visual tree, so flashes keep spawning there
            // for as long as a current state stays non-None.
            DispatcherTimer timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(500)
            };

            timer.Tick += Timer_Tick;

            timer.Start();
            // Stopping on Unloaded keeps ticks from adding flashes while the control is out of the
            // tree; Loaded resumes them.
            Unloaded += (s, e) => timer.Stop();
            Loaded += (s, e) => timer.Start();
        }

        /// <summary>
        /// Each tick adds one flash per non-None current. With a one-second life and a 0.5 s
        /// interval, each stream has about 2 flashes alive at once, and about 4 when PV and AC are
        /// both active.
        /// </summary>
        private void Timer_Tick(object? sender, EventArgs e)
        {
            if (PvCurState != CurState.None)
            {
                Flash flash = new Flash() { Width = 4.5, Height = 9 };
                Storyboard sb = new Storyboard();

                // The flash is enqueued before its storyboard begins, so it is already in the
                // queue when Completed fires and dequeues.
                _curobjs.Enqueue(flash);

                MainCanvas.Children.Add(flash);

                // Subscribed before Begin so the completion that removes this flash is not missed.
                sb.Completed += Sb_Completed;

                // The X and Y animations share one geometry and duration. Together they move the
                // flash's top-left corner along the path, because Canvas.Left and Canvas.Top
                // position that corner.
                var animationX = new DoubleAnimationUsingPath
                {
                    PathGeometry = _pvDischargePath,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.X
                };

                Storyboard.SetTarget(animationX, flash);
                // Parentheses mark an attached property in PropertyPath syntax.
                Storyboard.SetTargetProperty(animationX, new PropertyPath("(Canvas.Left)"));

                var animationY = new DoubleAnimationUsingPath
                {
                    PathGeometry = _pvDischargePath,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.Y
                };

                Storyboard.SetTarget(animationY, flash);
                Storyboard.SetTargetProperty(animationY, new PropertyPath("(Canvas.Top)"));

                sb.Children.Add(animationX);
                sb.Children.Add(animationY);
                sb.Begin();
            }

            if (AcCurState != CurState.None)
            {
                // Unlike PV, which always uses the discharge path, AC reverses direction by
                // switching geometry.
                PathGeometry pg = AcCurState ==
                                           CurState.Discharge ? _acDischargePath : _acChargePath;

                Flash flash = new Flash() { Width = 4.5, Height = 9 };
                Storyboard sb = new Storyboard();

                _curobjs.Enqueue(flash);

                MainCanvas.Children.Add(flash);

                sb.Completed += Sb_Completed;

                var animationX = new DoubleAnimationUsingPath
                {
                    PathGeometry = pg,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.X
                };

                Storyboard.SetTarget(animationX, flash);
                Storyboard.SetTargetProperty(animationX, new PropertyPath("(Canvas.Left)"));

                var animationY = new DoubleAnimationUsingPath
                {
                    PathGeometry = pg,
                    Duration = TimeSpan.FromSeconds(1),
                    Source = PathAnimationSource.Y
                };

                Storyboard.SetTarget(animationY, flash);
                Storyboard.SetTargetProperty(animationY, new PropertyPath("(Canvas.Top)"));

                sb.Children.Add(animationX);
                sb.Children.Add(animationY);
                sb.Begin();
            }
        }

        /// <summary>
        /// The sender is ignored. Each storyboard enqueued exactly one flash, so the queue is never
        /// empty when this runs.
        /// </summary>
        private void Sb_Completed(object? sender, EventArgs e)
        {
            Flash flash = _curobjs.Dequeue();

            MainCanvas.Children.Remove(flash);
        }

        /// <summary>
        /// Safe to call repeatedly: turning a warning on twice runs Begin once. A storyboard not
        /// registered in the constructor throws KeyNotFoundException on the lookup.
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
                sb.Stop();

                _storyFlg[sb] = false;
            }
        }

        /// <summary>
        /// CLR wrapper only; bindings and XAML set the value through SetValue directly, so logic
        /// belongs in the change callbacks.
        /// </summary>
        public VarDevicePartsStates States
        {
            get { return (VarDevicePartsStates)GetValue(StatesProperty); }
            set { SetValue(StatesProperty, value); }
        }

        public PartState PvState
        {
            get { return (PartState)GetValue(PvStateProperty); }
            set { SetValue(PvStateProperty, value); }
        }

        public CurState PvCurState
        {
            get { return (CurState)GetValue(PvCurStateProperty); }
            set { SetValue(PvCurStateProperty, value); }
        }

        public PartState AcState
        {
            get { return (PartState)GetValue(AcStateProperty); }
            set { SetValue(AcStateProperty, value); }
        }

        public CurState AcCurState
        {
            get { return (CurState)GetValue(AcCurStateProperty); }
            set { SetValue(AcCurStateProperty, value); }
        }

        public PartState CoreState
        {
            get { return (PartState)GetValue(CoreStateProperty); }
            set { SetValue(CoreStateProperty, value); }
        }

        /// <summary>
        /// A null new value is ignored. Each assignment triggers that property's own callback, so
        /// AC visuals update before PV ones.
        /// </summary>
        private static void OnStatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VarDeviceStruPvAc? ctl = d as VarDeviceStruPvAc;

            if (ctl != null && e.NewValue is VarDevicePartsStates states)
            {
                ctl.AcState = states.AcState;
                ctl.AcCurState = states.AcCur;

                ctl.PvState = states.PvState;
                ctl.PvCurState = states.PvCur;

                ctl.CoreState = states.CoreState;
            }
        }

        /// <summary>
        /// Reacts only to a real change. Connected and Warning show the enabled fills; Disconnected
        /// shows the disabled fills and the disabled image. Only Warning starts the blinking
        /// storyboard, and any value not listed leaves the visuals untouched.
        /// </summary>
        private static void OnPvStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VarDeviceStruPvAc? ctl = d as VarDeviceStruPvAc;

            if (ctl != null
                && e.OldValue is PartState oldState && e.NewValue is PartState newState
                && oldState != newState)
            {
                switch (newState)
                {
                    case PartState.Connected:
                        ctl.PvDisableImg.Visibility = Visibility.Hidden;

                        if (ctl._storyFlg[ctl._pvWarring])
                            ctl.SwitchWarringStory(ctl._pvWarring, false);

                        // The rectangle gets the line brush and the part gets the solar brush.
                        ctl.PvRec.Fill = ctl._lineEnableBrush;
                        ctl.PvPart.Fill = ctl._solarEnableBrush;
                        break;
                    case PartState.Disconnected:
                        ctl.PvDisableImg.Visibility = Visibility.Visible;

                        ctl.PvRec.Fill = ctl._lineDisableBrush;
                        ctl.PvPart.Fill = ctl._solarDisableBrush;

                        if (ctl._storyFlg[ctl._pvWarring])
                            ctl.SwitchWarringStory(ctl._pvWarring, false);

                        break;
                    case PartState.Warning:
                        ctl.PvDisableImg.Visibility = Visibility.Hidden;

                        ctl.PvRec.Fill = ctl._lineEnableBrush;
                        ctl.PvPart.Fill = ctl._solarEnableBrush;

                        // No pre-check is needed because SwitchWarringStory itself skips a Begin
                        // when the storyboard is already running.
                        ctl.SwitchWarringStory(ctl._pvWarring, true);

                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors OnPvStateChanged for the AC part, reusing the same line and solar brushes and
        /// the AC warning storyboard.
        /// </summary>
        private static void OnAcStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VarDeviceStruPvAc? ctl = d as VarDeviceStruPvAc;

            if (ctl != null
                && e.OldValue is PartState oldState && e.NewValue is PartState newState
                && oldState != newState)
            {
                switch (newState)
                {
                    case PartState.Connected:
                        ctl.AcDisableImg.Visibility = Visibility.Hidden;

                        if (ctl._storyFlg[ctl._acWarring])
                            ctl.SwitchWarringStory(ctl._acWarring, false);

                        ctl.AcRec.Fill = ctl._lineEnableBrush;
                        ctl.AcPart.Fill = ctl._solarEnableBrush;
                        break;
                    case PartState.Disconnected:
                        ctl.AcDisableImg.Visibility = Visibility.Visible;

                        ctl.AcRec.Fill = ctl._lineDisableBrush;
                        ctl.AcPart.Fill = ctl._solarDisableBrush;

                        if (ctl._storyFlg[ctl._acWarring])
                            ctl.SwitchWarringStory(ctl._acWarring, false);

                        break;
                    case PartState.Warning:
                        ctl.AcDisableImg.Visibility = Visibility.Hidden;

                        ctl.AcRec.Fill = ctl._lineEnableBrush;
                        ctl.AcPart.Fill = ctl._solarEnableBrush;

                        // This guard repeats the check inside SwitchWarringStory, so a repeated
                        // Warning leaves the running storyboard alone.
                        if (!ctl._storyFlg[ctl._acWarring])
                            ctl.SwitchWarringStory(ctl._acWarring, true);

                        break;
                }
            }
        }
    }
}
