/*
 * Draws an energy-storage device diagram whose parts (AC, PV, load, battery and core) each carry a
 * connection state and a signal state held in WPF dependency properties. Assigning the aggregate
 * States property copies each of its fields into the matching per-part property, and that in turn
 * fires the per-part change callbacks. When the battery, PV, AC or load connection state moves
 * into or out of Disconnected, its callback shifts every UserControl child of MainCanvas by a
 * fixed offset. This lets the diagram make room for that part or close the gap it leaves. The
 * offsets add up across parts, so the final layout depends on which of these four parts are not
 * Disconnected.
 */
using CALMENO.Controls;
using CALMENO.Controls.Mods;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CALMENO.Controls
{
    /// <summary>
    /// VarDeviceStru.xaml 的交互逻辑
    /// </summary>
    public sealed partial class VarDeviceStru : UserControl
    {
        public VarDeviceStru()
        {
            // Builds the XAML tree, including MainCanvas, whose children every layout callback
            // below walks and moves.
            this.InitializeComponent();
        }


        #region 依赖属性

        /// <summary>
        /// 储能变流器所有状态
        /// </summary>
        public VarDevicePartsStates States
        {
            // Holds the aggregate snapshot; the default instance given in the metadata does not
            // raise OnStatesChanged, so its contents reach the per-part properties only once
            // States is assigned a new value.
            get { return (VarDevicePartsStates)GetValue(StatesProperty); }
            set { SetValue(StatesProperty, value); }
        }

        // Using a DependencyProperty as the backing store for States.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty StatesProperty =
            DependencyProperty.Register("States", typeof(VarDevicePartsStates), typeof(VarDeviceStru), new PropertyMetadata(new VarDevicePartsStates(), OnStatesChanged));

        /// <summary>
        /// Spreads a new States snapshot over the individual properties in the order AC, PV, load,
        /// battery, core. Soc is not part of the snapshot and keeps its own value.
        /// </summary>
        private static void OnStatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDeviceStru usc)
            {
                // A null or non-VarDevicePartsStates value fails the cast, and the per-part
                // properties then keep whatever they already held.
                var states = e.NewValue as VarDevicePartsStates;
                if (states != null)
                {
                    // Each assignment goes through the dependency property system, so AcState,
                    // PvState, LoadState and BattState also run their own callbacks here and can
                    // move canvas children as a side effect of setting States.
                    usc.AcState = states.AcState;
                    usc.AcCurState = states.AcCur;
                    usc.PvCurState = states.PvCur;
                    usc.PvState = states.PvState;
                    usc.LoadState = states.LoadState;
                    usc.LoadCurState = states.LoadCur;
                    usc.BattState = states.BattState;
                    usc.BattCurState = states.BattCur;
                    usc.CoreState = states.CoreState;
                }
            }
        }

        /// <summary>
        /// 电池连接状态
        /// </summary>
        public PartState BattState
        {
            // Battery connection state; the default Disconnected means no vertical shift has been
            // applied yet.
            get { return (PartState)GetValue(BattStateProperty); }
            set { SetValue(BattStateProperty, value); }
        }

        /// <summary>
        /// 电池连接状态依赖属性
        /// </summary>
        public static readonly DependencyProperty BattStateProperty =
            DependencyProperty.Register("BattState", typeof(PartState), typeof(VarDeviceStru), new PropertyMetadata(PartState.Disconnected, OnBatstateChange));

        /// <summary>
        /// Moves all UserControl children on MainCanvas up by 58 when the battery leaves
        /// Disconnected, and down by 58 when it returns to Disconnected.
        /// </summary>
        private static void OnBatstateChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDeviceStru usc)
            {
                // Both values must unbox as PartState; otherwise nothing moves.
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    //位置调整
                    if (oldState == PartState.Disconnected || newState == PartState.Disconnected)
                    {
                        // Only a transition from Disconnected to any other state moves children
                        // up; changes between two non-Disconnected states leave the layout alone.
                        if (oldState == PartState.Disconnected && newState != PartState.Disconnected)
                        {
                            foreach (var cchild in usc.MainCanvas.Children)
                            {
                                // Only UserControl children are moved; other element types on the
                                // canvas keep their positions.
                                if (cchild is UserControl child)
                                {
                                    // Reads the attached Canvas.Top; a child with no Top set reads
                                    // NaN and stays NaN after the shift.
                                    double v = (double)child.GetValue(Canvas.TopProperty);
                                    // Example: a child at Top 100 goes to 42 on connect and back
                                    // to 100 on the matching disconnect, so the two branches undo
                                    // each other.
                                    child.SetValue(Canvas.TopProperty, v - 58.0);
                                }
                            }
                        }

                        // This branch is the mirror of the connect branch, and the two conditions
                        // cannot both hold for the same change.
                        if (oldState != PartState.Disconnected && newState == PartState.Disconnected)
                        {
                            foreach (var cchild in usc.MainCanvas.Children)
                            {
                                if (cchild is UserControl child)
                                {
                                    double v = (double)child.GetValue(Canvas.TopProperty);
                                    child.SetValue(Canvas.TopProperty, v + 58.0);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 电池充放电信号状态
        /// </summary>
        public CurState BattCurState
        {
            // Charge/discharge signal of the battery; unlike BattState it has no callback and
            // never moves anything.
            get { return (CurState)GetValue(BattCurStateProperty); }
            set { SetValue(BattCurStateProperty, value); }
        }

        // Using a DependencyProperty as the backing store for BattCurState.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BattCurStateProperty =
            DependencyProperty.Register("BattCurState", typeof(CurState), typeof(VarDeviceStru), new PropertyMetadata(CurState.None));

        /// <summary>
        /// 电池SOC值
        /// </summary>
        public double? Soc
        {
            // Battery SOC; null by default. OnStatesChanged never writes it, so it must be set or
            // bound on its own.
            get { return (double?)GetValue(SocProperty); }
            set { SetValue(SocProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Soc.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SocProperty =
            DependencyProperty.Register("Soc", typeof(double?), typeof(VarDeviceStru), new PropertyMetadata(null));


        /// <summary>
        /// 光伏连接状态
        /// </summary>
        public PartState PvState
        {
            // PV connection state; it shifts children horizontally rather than vertically.
            get { return (PartState)GetValue(PvStateProperty); }
            set { SetValue(PvStateProperty, value); }
        }

        /// <summary>
        /// 光伏连接值依赖属性
        /// </summary>
        public static readonly DependencyProperty PvStateProperty =
            DependencyProperty.Register("PvState", typeof(PartState), typeof(VarDeviceStru), new PropertyMetadata(PartState.Disconnected, OnPvStateChanged));

        /// <summary>
        /// Moves all UserControl children right by 50 when PV leaves Disconnected and left by 50
        /// when PV returns to it.
        /// </summary>
        private static void OnPvStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDeviceStru usc)
            {
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    // Equal old and new values cause no shift, which keeps repeated assignments
                    // from moving children twice.
                    if (newState != oldState)
                    {
                        //位置调整
                        if (oldState == PartState.Disconnected || newState == PartState.Disconnected)
                        {
                            // Given the inequality check above, oldState being Disconnected
                            // implies newState is not, so this is the connect case.
                            if (oldState == PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        // Reads Canvas.Left; for example, Left 20 becomes 70 on
                                        // connect, and the disconnect branch brings it back to 20.
                                        double v = (double)child.GetValue(Canvas.LeftProperty);
                                        child.SetValue(Canvas.LeftProperty, v + 50.0);
                                    }
                                }
                            }

                            // Reached only when newState is Disconnected here, since the enclosing
                            // test requires one side to be Disconnected and the two differ.
                            if (oldState != PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        double v = (double)child.GetValue(Canvas.LeftProperty);
                                        child.SetValue(Canvas.LeftProperty, v - 50.0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 光伏信号状态
        /// </summary>
        public CurState PvCurState
        {
            get { return (CurState)GetValue(PvCurStateProperty); }
            set { SetValue(PvCurStateProperty, value); }
        }

        /// <summary>
        /// 光伏信号状态依赖属性
        /// </summary>
        public static readonly DependencyProperty PvCurStateProperty =
            DependencyProperty.Register("PvCurState", typeof(CurState), typeof(VarDeviceStru), new PropertyMetadata(CurState.None));

        /// <summary>
        /// 市电连接状态
        /// </summary>
        public PartState AcState
        {
            // AC connection state; this one moves children downward on connect, the opposite
            // direction to the battery.
            get { return (PartState)GetValue(AcStateProperty); }
            set { SetValue(AcStateProperty, value); }
        }

        // Using a DependencyProperty as the backing store for AcState.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AcStateProperty =
            DependencyProperty.Register("AcState", typeof(PartState), typeof(VarDeviceStru), new PropertyMetadata(PartState.Disconnected, OnAcStateChanged));

        /// <summary>
        /// Moves all UserControl children down by 60 when AC leaves Disconnected and up by 60 when
        /// it returns to Disconnected.
        /// </summary>
        private static void OnAcStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDeviceStru usc)
            {
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    if (newState != oldState)
                    {
                        //位置调整
                        if (oldState == PartState.Disconnected || newState == PartState.Disconnected)
                        {
                            // Connect case: Disconnected to any other state.
                            if (oldState == PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        double v = (double)child.GetValue(Canvas.TopProperty);
                                        // The AC and battery offsets add up; if both connect, a
                                        // child at Top 100 ends at 100 + 60 - 58 = 102, whichever
                                        // of the two is applied first.
                                        child.SetValue(Canvas.TopProperty, v + 60.0);
                                    }
                                }
                            }

                            // Disconnect case: any other state to Disconnected, reversing the +60
                            // above.
                            if (oldState != PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        double v = (double)child.GetValue(Canvas.TopProperty);
                                        child.SetValue(Canvas.TopProperty, v - 60.0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 市电信号状态
        /// </summary>
        public CurState AcCurState
        {
            get { return (CurState)GetValue(AcCurStateProperty); }
            set { SetValue(AcCurStateProperty, value); }
        }

        /// <summary>
        /// 市电信号状态依赖属性
        /// </summary>
        public static readonly DependencyProperty AcCurStateProperty =
            DependencyProperty.Register("AcCurState", typeof(CurState), typeof(VarDeviceStru), new PropertyMetadata(CurState.None));

        /// <summary>
        /// 功率连接状态
        /// </summary>
        public PartState CoreState
        {
            // Core connection state has no change callback, so it only feeds bindings in the XAML
            // and never moves canvas children.
            get { return (PartState)GetValue(CoreStateProperty); }
            set { SetValue(CoreStateProperty, value); }
        }

        /// <summary>
        /// 功率连接值依赖属性
        /// </summary>
        public static readonly DependencyProperty CoreStateProperty =
            DependencyProperty.Register("CoreState", typeof(PartState), typeof(VarDeviceStru), new PropertyMetadata(PartState.Disconnected));

        /// <summary>
        /// 负荷连接状态
        /// </summary>
        public PartState LoadState
        {
            // Load connection state; this one shifts children left on connect, the opposite
            // direction to PV.
            get { return (PartState)GetValue(LoadStateProperty); }
            set { SetValue(LoadStateProperty, value); }
        }

        /// <summary>
        /// 负荷连接状态依赖属性
        /// </summary>
        public static readonly DependencyProperty LoadStateProperty =
            DependencyProperty.Register("LoadState", typeof(PartState), typeof(VarDeviceStru), new PropertyMetadata(PartState.Disconnected, OnLoadStateChanged));

        /// <summary>
        /// Moves all UserControl children left by 70 when the load leaves Disconnected and right by
        /// 70 when it returns to Disconnected.
        /// </summary>
        private static void OnLoadStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is VarDeviceStru usc)
            {
                if (e.OldValue is PartState oldState && e.NewValue is PartState newState)
                {
                    if (newState != oldState)
                    {
                        //位置调整
                        if (oldState == PartState.Disconnected || newState == PartState.Disconnected)
                        {
                            // Connect case, following the same Disconnected rules as the PV and AC
                            // callbacks.
                            if (oldState == PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        double v = (double)child.GetValue(Canvas.LeftProperty);
                                        // With PV also connected, horizontal offsets combine; for
                                        // example, Left 100 becomes 100 + 50 - 70 = 80.
                                        child.SetValue(Canvas.LeftProperty, v - 70.0);
                                    }
                                }
                            }

                            // Disconnect case, which undoes the -70 shift applied on connect.
                            if (oldState != PartState.Disconnected)
                            {
                                foreach (var cchild in usc.MainCanvas.Children)
                                {
                                    if (cchild is UserControl child)
                                    {
                                        double v = (double)child.GetValue(Canvas.LeftProperty);
                                        child.SetValue(Canvas.LeftProperty, v + 70.0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///负荷处信号
        /// </summary>
        public CurState LoadCurState
        {
            // Load-side signal state; like the other CurState properties it defaults to None and
            // has no callback.
            get { return (CurState)GetValue(LoadCurStateProperty); }
            set { SetValue(LoadCurStateProperty, value); }
        }

        /// <summary>
        /// 负荷侧信号状态依赖属性
        /// </summary>
        public static readonly DependencyProperty LoadCurStateProperty =
            DependencyProperty.Register("LoadCurState", typeof(CurState), typeof(VarDeviceStru), new PropertyMetadata(CurState.None));


        #endregion
    }
}
