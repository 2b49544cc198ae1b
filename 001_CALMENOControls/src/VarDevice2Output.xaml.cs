/*
 * Holds the display state of one device diagram as dependency properties: a part state and a
 * current state for battery, PV, AC and two loads, a nullable charge value, and a core state. The
 * battery, PV and AC part states carry change callbacks. When that part moves between Disconnected
 * and any other state, the callback slides every UserControl on MainCanvas by a fixed offset.
 * Offsets are added to each child's current Canvas position, so each connect shift is cancelled by
 * the matching disconnect shift. The remaining properties only store values and move nothing.
 */
using CALMENO.Controls.Mods;
using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// VarDevice2Output.xaml 的交互逻辑
    /// </summary>
    public partial class VarDevice2Output : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML tree, including MainCanvas, which the state
        /// callbacks walk. The defaults here raise no callback, so the control starts in the layout
        /// as loaded.
        /// </summary>
        public VarDevice2Output()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 电池状态属性
        /// </summary>
        public PartState BattState
        {
            get { return (PartState)GetValue(BattStateProperty); }
            set { SetValue(BattStateProperty, value); }
        }
        /// <summary>
        /// Defaults to Disconnected, so the loaded canvas layout is the one without a battery;
        /// setting Disconnected again is not a change and shifts nothing.
        /// </summary>
        public static readonly DependencyProperty BattStateProperty =
            DependencyProperty.Register("BattState", typeof(PartState), typeof(VarDevice2Output),
                new PropertyMetadata(PartState.Disconnected, OnBatstateChange));
        /// <summary>
        /// Moves every UserControl child of MainCanvas up by 58 when the battery leaves
        /// Disconnected and down by 58 when it returns to it. Example: a child at Top 200 goes to
        /// 142 on connect and back to 200 on disconnect.
        /// </summary>
        private static void OnBatstateChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDevice2Output updc)
            {
                // WPF raises this callback only when the effective value changes, so the old and
                // new values differ here.
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    // A change between two connected states skips both branches, because room for
                    // the battery is already made and the layout stays as it is.
                    if (oldState == PartState.Disconnected || newState == PartState.Disconnected)
                    {
                        if (oldState == PartState.Disconnected && newState != PartState.Disconnected)
                        {
                            foreach (var individual in updc.MainCanvas.Children)
                            {
                                if (individual is UserControl udc)
                                {
                                    // The move is relative to the child's Canvas.Top, so the child
                                    // needs a numeric Top; the attached default is NaN, and NaN
                                    // minus 58 stays NaN. Children that are not UserControls are
                                    // skipped and stay where they are.
                                    double top = (double)(udc.GetValue(Canvas.TopProperty));
                                    udc.SetValue(Canvas.TopProperty, (top - 58));
                                }
                            }
                        }
                        // This is the opposite shift by the same 58, which restores the positions
                        // held before the battery connected.
                        if (oldState != PartState.Disconnected && newState == PartState.Disconnected)
                        {
                            foreach (var individual in updc.MainCanvas.Children)
                            {
                                if (individual is UserControl udc)
                                {
                                    double top = (double)(udc.GetValue(Canvas.TopProperty));
                                    udc.SetValue(Canvas.TopProperty, (top + 58));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 电池电流状态属性
        /// </summary>
        public CurState BattCurState
        {
            get { return (CurState)GetValue(BattCurStateProperty); }
            set { SetValue(BattCurStateProperty, value); }
        }
        /// <summary>
        /// There is no change callback, so this value is only stored and changing it does not move
        /// the layout.
        /// </summary>
        public static readonly DependencyProperty BattCurStateProperty =
            DependencyProperty.Register("BattCurState", typeof(CurState), typeof(VarDevice2Output),
                new PropertyMetadata(CurState.None));

        /// <summary>
        /// 电池电量
        /// </summary>
        public double? Soc
        {
            get { return (double?)GetValue(SocProperty); }
            set { SetValue(SocProperty, value); }
        }
        /// <summary>
        /// The null default lets a missing charge value stay distinct from a real 0.
        /// </summary>
        public static readonly DependencyProperty SocProperty =
            DependencyProperty.Register("Soc", typeof(double?), typeof(VarDevice2Output), new PropertyMetadata(null));

        /// <summary>
        /// PV状态
        /// </summary>
        public PartState PvState
        {
            get { return (PartState)GetValue(PvStateProperty); }
            set { SetValue(PvStateProperty, value); }
        }
        /// <summary>
        /// Defaults to Disconnected, so the loaded layout is the one without PV, and each PV
        /// connect must be paired with a disconnect to return there.
        /// </summary>
        public static readonly DependencyProperty PvStateProperty =
            DependencyProperty.Register("PvState", typeof(PartState), typeof(VarDevice2Output),
                new PropertyMetadata(PartState.Disconnected, OnPvStateChanged));
        /// <summary>
        /// Works like the battery callback but horizontally: connecting PV moves each UserControl
        /// child right by 50 and disconnecting moves it left by 50. Example: a child at Left 30
        /// goes to 80 and then back to 30.
        /// </summary>
        private static void OnPvStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDevice2Output updc)
            {
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    // This repeats the change check WPF already performs before calling back.
                    if (newState != oldState)
                    {
                        if (oldState == PartState.Disconnected || newState == PartState.Disconnected)//调整布局
                        {

                            // Given the outer check, an old value of Disconnected means the new
                            // state is connected, so children shift right to make room.
                            if (oldState == PartState.Disconnected)
                            {
                                foreach (var individual in updc.MainCanvas.Children)
                                {
                                    if (individual is UserControl udc)
                                    {
                                        double left = (double)(udc.GetValue(Canvas.LeftProperty));
                                        udc.SetValue(Canvas.LeftProperty, (left + 50));
                                    }
                                }
                            }
                            // Given the outer check, an old value that is not Disconnected means
                            // the new state is Disconnected, so this branch undoes the +50.
                            if (oldState != PartState.Disconnected)
                            {
                                foreach (var individual in updc.MainCanvas.Children)
                                {
                                    if (individual is UserControl udc)
                                    {
                                        double left = (double)(udc.GetValue(Canvas.LeftProperty));
                                        udc.SetValue(Canvas.LeftProperty, (left - 50));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// pv状态
        /// </summary>
        public CurState PvCurState
        {
            get { return (CurState)GetValue(PvCurStateProperty); }
            set { SetValue(PvCurStateProperty, value); }
        }
        public static readonly DependencyProperty PvCurStateProperty =
            DependencyProperty.Register("PvCurState", typeof(CurState), typeof(VarDevice2Output), new PropertyMetadata(CurState.None));

        /// <summary>
        /// AC状态
        /// </summary>
        public PartState AcState
        {
            get { return (PartState)GetValue(AcStateProperty); }
            set { SetValue(AcStateProperty, value); }
        }
        /// <summary>
        /// The default is Disconnected, matching the loaded layout, so the first move to a
        /// connected state triggers the downward shift.
        /// </summary>
        public static readonly DependencyProperty AcStateProperty =
            DependencyProperty.Register("AcState", typeof(PartState), typeof(VarDevice2Output),
                new PropertyMetadata(PartState.Disconnected, OnAcStateChanged));
        /// <summary>
        /// Connecting AC pushes each UserControl child down by 60 and disconnecting pulls it up by
        /// 60. Battery and AC shifts add up on the same Top: with both connected, a child loaded at
        /// 100 sits at 102 (100 - 58 + 60), and disconnecting both in either order returns it to
        /// 100.
        /// </summary>
        private static void OnAcStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDevice2Output updc)
            {
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    if (newState != oldState)
                    {
                        if (oldState == PartState.Disconnected || newState == PartState.Disconnected)//调整布局
                        {
                            // Reached only for a move from Disconnected to a connected state.
                            if (oldState == PartState.Disconnected)
                            {
                                foreach (var individual in updc.MainCanvas.Children)
                                {
                                    if (individual is UserControl udc)
                                    {
                                        double top = (double)(udc.GetValue(Canvas.TopProperty));
                                        udc.SetValue(Canvas.TopProperty, (top + 60));
                                    }
                                }
                            }
                            // Reached only when the new state is Disconnected, and this branch
                            // reverses the +60 applied on connect.
                            if (oldState != PartState.Disconnected)
                            {
                                foreach (var individual in updc.MainCanvas.Children)
                                {
                                    if (individual is UserControl udc)
                                    {
                                        double top = (double)(udc.GetValue(Canvas.TopProperty));
                                        udc.SetValue(Canvas.TopProperty, (top - 60));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AC状态
        /// </summary>
        public CurState AcCurState
        {
            get { return (CurState)GetValue(AcCurStateProperty); }
            set { SetValue(AcCurStateProperty, value); }
        }
        /// <summary>
        /// Like the other current states, this has no callback and does not touch positions.
        /// </summary>
        public static readonly DependencyProperty AcCurStateProperty =
            DependencyProperty.Register("AcCurState", typeof(CurState), typeof(VarDevice2Output), new PropertyMetadata(CurState.None));


        /// <summary>
        /// 负载1状态
        /// </summary>
        public PartState Load1State
        {
            get { return (PartState)GetValue(Load1StateProperty); }
            set { SetValue(Load1StateProperty, value); }
        }
        /// <summary>
        /// Load states have no change callback, so connecting or disconnecting a load leaves all
        /// Canvas positions unchanged.
        /// </summary>
        public static readonly DependencyProperty Load1StateProperty =
            DependencyProperty.Register("Load1State", typeof(PartState), typeof(VarDevice2Output), new PropertyMetadata(PartState.Disconnected));

        /// <summary>
        /// 负载1电流状态
        /// </summary>
        public CurState Load1CurState
        {
            get { return (CurState)GetValue(Load1CurStateProperty); }
            set { SetValue(Load1CurStateProperty, value); }
        }
        public static readonly DependencyProperty Load1CurStateProperty =
            DependencyProperty.Register("Load1CurState", typeof(CurState), typeof(VarDevice2Output), new PropertyMetadata(CurState.None));

        /// <summary>
        /// 负载2状态
        /// </summary>
        public PartState Load2State
        {
            get { return (PartState)GetValue(Load2StateProperty); }
            set { SetValue(Load2StateProperty, value); }
        }
        /// <summary>
        /// This mirrors Load1State with the same Disconnected default and no layout effect.
        /// </summary>
        public static readonly DependencyProperty Load2StateProperty =
            DependencyProperty.Register("Load2State", typeof(PartState), typeof(VarDevice2Output), new PropertyMetadata(PartState.Disconnected));

        /// <summary>
        /// 负载2电流状态
        /// </summary>
        public CurState Load2CurState
        {
            get { return (CurState)GetValue(Load2CurStateProperty); }
            set { SetValue(Load2CurStateProperty, value); }
        }
        public static readonly DependencyProperty Load2CurStateProperty =
            DependencyProperty.Register("Load2CurState", typeof(CurState), typeof(VarDevice2Output), new PropertyMetadata(CurState.None));

        /// <summary>
        /// 核心状态
        /// </summary>
        public PartState CoreState
        {
            get { return (PartState)GetValue(CoreStateProperty); }
            set { SetValue(CoreStateProperty, value); }
        }
        /// <summary>
        /// The core state also has no callback; it is only stored for whatever reads it and never
        /// moves children.
        /// </summary>
        public static readonly DependencyProperty CoreStateProperty =
            DependencyProperty.Register("CoreState", typeof(PartState), typeof(VarDevice2Output), new PropertyMetadata(PartState.Disconnected));
    }
}
