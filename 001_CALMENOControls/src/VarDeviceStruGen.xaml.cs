/*
 * Draws a device's parts (battery, PV, AC, generator, load, smart load, core) as UserControls
 * placed on MainCanvas. A single States object is unpacked by its change callback into one
 * dependency property per part. Six of the part-state properties have callbacks that act only when
 * a part enters or leaves PartState.Disconnected: they move every UserControl child of MainCanvas
 * by a fixed offset, and the opposite transition moves them back. The offsets add onto the
 * children's current Canvas.Top/Left values, so the layout returns to its start only when each
 * connect is later matched by a disconnect.
 */
using CALMENO.Controls.Mods;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CALMENO.Controls {
    /// <summary>
    /// VarDeviceStruGen.xaml 的交互逻辑
    /// </summary>
    public sealed partial class VarDeviceStruGen : UserControl {
        /// <summary>
        /// state6004_GEN_SWITCH-此处命名不合规范
        /// </summary>
        public int? GenSwitch;
        public bool isBreath;
        public Storyboard Storyboard;
        public VarDeviceStruGen() {
            InitializeComponent();
            // Runs after InitializeComponent so that resources declared in the XAML are already
            // loaded. FindResource throws if no "BreathingStoryboard" key is found in the lookup
            // path. The storyboard is only stored here; nothing in this class starts or stops it.
            Storyboard = (Storyboard)this.FindResource("BreathingStoryboard");

        }
        /// <summary>
        /// 系统模块状态
        /// </summary>
        public static readonly DependencyProperty StatesProperty =
            DependencyProperty.Register("States", typeof(VarDevicePartsStates), typeof(VarDeviceStruGen),
                new PropertyMetadata(new VarDevicePartsStates(), OnStatesChanged));

        /// <summary>
        /// The default is one VarDevicePartsStates instance, created once at registration and
        /// shared by every control. OnStatesChanged runs only when a new value is set, so that
        /// default is never copied into the part properties. To push fresh states, assign a new
        /// value.
        /// </summary>
        public VarDevicePartsStates States {
            get => (VarDevicePartsStates)GetValue(StatesProperty);
            set => SetValue(StatesProperty, value);
        }
        /// <summary>
        /// 定义一个静态方法来处理 StatesProperty 属性值的改变
        /// </summary>
        private static void OnStatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // A null or non-VarDevicePartsStates new value is ignored, and the part properties
            // keep their previous values.
            if (d is VarDeviceStruGen varDeviceStruGen) {
                // 当 States 属性值发生改变时，将各部件状态赋给对应的 UserControl 属性
                if (e.NewValue is VarDevicePartsStates vdps) {
                    // Each assignment goes through a dependency-property setter and fires that
                    // property's own change callback right away. Several transitions in one States
                    // update therefore shift the canvas one after another. For example, if AcState
                    // and PvState both leave Disconnected, the children move 60 down and then 50
                    // right.
                    varDeviceStruGen.AcState = vdps.AcState;
                    varDeviceStruGen.AcCurState = vdps.AcCur;
                    varDeviceStruGen.GenState = vdps.GenState;
                    varDeviceStruGen.GenCurState = vdps.GenCur;
                    varDeviceStruGen.PvCurState = vdps.PvCur;

                    varDeviceStruGen.PvState = vdps.PvState;
                    varDeviceStruGen.LoadState = vdps.LoadState;
                    varDeviceStruGen.LoadCurState = vdps.LoadCur;
                    varDeviceStruGen.SmartLoadState = vdps.SmartLoadState;
                    varDeviceStruGen.SmartLoadCur = vdps.SmartLoadCur;
                    varDeviceStruGen.BattState = vdps.BattState;
                    varDeviceStruGen.BattCurState = vdps.BattCur;
                    varDeviceStruGen.CoreState = vdps.CoreState;
                    // Soc is copied last. It has no callback, so it never moves the canvas.
                    varDeviceStruGen.Soc= vdps.Soc;

                }
            }
        }


        #region Property
        /// <summary>
        /// 控制电池
        /// </summary>
        public PartState BattState {
            // The part's state drives the layout through OnBatstateChange. Only changes into or
            // out of Disconnected matter there.
            get => (PartState)GetValue(BattStateProperty);
            set => SetValue(BattStateProperty, value);
        }
        public static readonly DependencyProperty BattStateProperty =
            DependencyProperty.Register("BattState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnBatstateChange));

        /// <summary>
        /// WPF calls this only when the value really changes, so the two inner checks cover every
        /// case. Disconnected→any other state shifts children up 58. Any state→Disconnected shifts
        /// them down 58. A change between two non-Disconnected states does nothing. Example: a
        /// child at Top 100 goes to 42 when the battery connects and back to 100 when it
        /// disconnects.
        /// </summary>
        private static void OnBatstateChange(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldSttae && e.NewValue is PartState newState) {
                    if (oldSttae == PartState.Disconnected || newState == PartState.Disconnected) {
                        if (oldSttae == PartState.Disconnected && newState != PartState.Disconnected) {
                            // Only direct children of MainCanvas that are UserControls move; other
                            // elements keep their place. Canvas.Top defaults to NaN, and NaN−58 is
                            // still NaN, so a child with no Top set stays unpositioned.
                            foreach (var child in userControl.MainCanvas.Children) {
                                if (child is UserControl element) {
                                    double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                    element.SetValue(Canvas.TopProperty, currentTop - 58);
                                }
                            }

                        }
                        // This mirrors the branch above with the opposite sign, so a connect
                        // followed by a disconnect cancels out exactly.
                        if (oldSttae != PartState.Disconnected && newState == PartState.Disconnected) {
                            foreach (var child in userControl.MainCanvas.Children) {
                                if (child is UserControl element) {
                                    double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                    element.SetValue(Canvas.TopProperty, currentTop + 58);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 电池充放电状态,None则无显示
        /// </summary>
        public CurState BattCurState {
            get => (CurState)GetValue(BattCurStateProperty);
            set => SetValue(BattCurStateProperty, value);
        }
        /// <summary>
        /// Registered without a change callback, so setting it never moves anything on the canvas.
        /// </summary>
        public static readonly DependencyProperty BattCurStateProperty =
            DependencyProperty.Register("BattCurState", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));


        /// <summary>
        /// Soc内部显示
        /// </summary>
        public int? Soc {
            get => (int?)GetValue(SocProperty);
            set => SetValue(SocProperty, value);
        }
        /// <summary>
        /// The default is null and there is no change callback. A null Soc means no value is held.
        /// </summary>
        public static readonly DependencyProperty SocProperty =
            DependencyProperty.Register("Soc", typeof(int?), typeof(VarDeviceStruGen),
                new PropertyMetadata(null, null));

        /// <summary>
        /// 控制PV
        /// </summary>
        public PartState PvState {
            get => (PartState)GetValue(PvStateProperty);
            set => SetValue(PvStateProperty, value);
        }
        public static readonly DependencyProperty PvStateProperty =
            DependencyProperty.Register("PvState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnPvStateChanged));

        /// <summary>
        /// Leaving Disconnected shifts every UserControl child of MainCanvas right by 50. Entering
        /// Disconnected shifts them left by 50. Changes between two non-Disconnected states leave
        /// positions alone.
        /// </summary>
        private static void OnPvStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldValue && e.NewValue is PartState newValue) {
                    if (newValue != oldValue) {
                        if (oldValue == PartState.Disconnected || newValue == PartState.Disconnected) {
                            // The outer test already guarantees that exactly one side is
                            // Disconnected. So old == Disconnected here means the part has just
                            // connected.
                            if (oldValue == PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        // Children without Canvas.Left read as NaN and stay NaN
                                        // after the add.
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        element.SetValue(Canvas.LeftProperty, currentLeft + 50);
                                    }
                                }
                            }
                            // This is the disconnect case, the reverse of the +50 above.
                            if (oldValue != PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        element.SetValue(Canvas.LeftProperty, currentLeft - 50);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// PV版电流状态
        /// </summary>
        public CurState PvCurState {
            get => (CurState)GetValue(PvCurStateProperty);
            set => SetValue(PvCurStateProperty, value);
        }
        public static readonly DependencyProperty PvCurStateProperty =
            DependencyProperty.Register("PvCurState", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));

        /// <summary>
        /// 控制市电
        /// </summary>
        public PartState AcState {
            get => (PartState)GetValue(AcStateProperty);
            set => SetValue(AcStateProperty, value);
        }
        public static readonly DependencyProperty AcStateProperty =
            DependencyProperty.Register("AcState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnAcStateChanged));

        /// <summary>
        /// Works like the PV handler but on Canvas.Top. Connecting moves children down 60, and
        /// disconnecting moves them up 60. This runs the opposite way from the battery handler,
        /// which moves them up on connect.
        /// </summary>
        private static void OnAcStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldValue && e.NewValue is PartState newValue) {
                    if (newValue != oldValue) {
                        if (oldValue == PartState.Disconnected || newValue == PartState.Disconnected) {
                            if (oldValue == PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                        // The offset is added onto whatever Top each child already
                                        // has, including offsets from other parts' handlers.
                                        // Example: battery connected (−58) plus AC connected (+60)
                                        // leaves a child 2 below its start.
                                        element.SetValue(Canvas.TopProperty, currentTop + 60);
                                    }
                                }
                            }
                            if (oldValue != PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                        // This undoes the +60 applied when the AC part connected.
                                        element.SetValue(Canvas.TopProperty, currentTop - 60);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AC版电流状态
        /// </summary>
        public CurState AcCurState {
            get => (CurState)GetValue(AcCurStateProperty);
            set => SetValue(AcCurStateProperty, value);
        }
        /// <summary>
        /// No change callback; it only holds the AC current state.
        /// </summary>
        public static readonly DependencyProperty AcCurStateProperty =
            DependencyProperty.Register("AcCurState", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));

        /// <summary>
        /// 控制发电机
        /// </summary>
        public PartState GenState {
            get => (PartState)GetValue(GenStateProperty);
            set => SetValue(GenStateProperty, value);
        }
        public static readonly DependencyProperty GenStateProperty =
            DependencyProperty.Register("GenState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnGenStateChanged));

        /// <summary>
        /// Same rule and the same +60/−60 Top offsets as the AC handler. With both AC and generator
        /// connected, children sit 120 lower than with both disconnected.
        /// </summary>
        private static void OnGenStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldValue && e.NewValue is PartState newValue) {
                    if (newValue != oldValue) {
                        if (oldValue == PartState.Disconnected || newValue == PartState.Disconnected) {
                            if (oldValue == PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                        // Adds onto the current Top, so it stacks with the AC
                                        // shift rather than replacing it.
                                        element.SetValue(Canvas.TopProperty, currentTop + 60);
                                    }
                                }
                            }
                            if (oldValue != PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentTop = (double)element.GetValue(Canvas.TopProperty);
                                        // This undoes the +60 applied when the generator
                                        // connected.
                                        element.SetValue(Canvas.TopProperty, currentTop - 60);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 发电机电流状态
        /// </summary>
        public CurState GenCurState {
            get => (CurState)GetValue(GenCurStateProperty);
            set => SetValue(GenCurStateProperty, value);
        }
        /// <summary>
        /// No change callback; it only holds the generator current state.
        /// </summary>
        public static readonly DependencyProperty GenCurStateProperty =
            DependencyProperty.Register("GenCurState", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));
        /// <summary>
        /// 控制内部器件-内挂母线自断开。与物理器件无关
        /// </summary>
        public PartState CoreState {
            get => (PartState)GetValue(CoreStateProperty);
            set => SetValue(CoreStateProperty, value);
        }
        /// <summary>
        /// Has no change callback, so CoreState changes never move the canvas, unlike the other
        /// part states.
        /// </summary>
        public static readonly DependencyProperty CoreStateProperty =
            DependencyProperty.Register("CoreState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected));
        /// <summary>
        /// 控制负载
        /// </summary>
        public PartState LoadState {
            get => (PartState)GetValue(LoadStateProperty);
            set => SetValue(LoadStateProperty, value);
        }
        public static readonly DependencyProperty LoadStateProperty =
            DependencyProperty.Register("LoadState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnLoadStateChanged));

        /// <summary>
        /// Works on Canvas.Left with the opposite sign to PV. Connecting moves children left by 70,
        /// and disconnecting moves them right by 70.
        /// </summary>
        private static void OnLoadStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldValue && e.NewValue is PartState newValue) {
                    if (newValue != oldValue) {
                        if (oldValue == PartState.Disconnected || newValue == PartState.Disconnected) {
                            if (oldValue == PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        // Adds onto the current Left, so it stacks with PV and
                                        // smart-load shifts. Example: PV connected (+50) and load
                                        // connected (−70) leave a child 20 left of its start.
                                        element.SetValue(Canvas.LeftProperty, currentLeft - 70);
                                    }
                                }
                            }
                            if (oldValue != PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        // This undoes the −70 applied on connect.
                                        element.SetValue(Canvas.LeftProperty, currentLeft + 70);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 负载电流状态
        /// </summary>
        public CurState LoadCurState {
            get => (CurState)GetValue(LoadCurStateProperty);
            set => SetValue(LoadCurStateProperty, value);
        }
        /// <summary>
        /// No change callback; it only holds the load current state.
        /// </summary>
        public static readonly DependencyProperty LoadCurStateProperty =
            DependencyProperty.Register("LoadCurState", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));
        /// <summary>
        /// 控制智能负载
        /// </summary>
        public PartState SmartLoadState {
            get => (PartState)GetValue(SmartLoadStateProperty);
            set => SetValue(SmartLoadStateProperty, value);
        }
        public static readonly DependencyProperty SmartLoadStateProperty =
            DependencyProperty.Register("SmartLoadState", typeof(PartState), typeof(VarDeviceStruGen),
                new PropertyMetadata(PartState.Disconnected, OnSmartLoadStateChanged));

        /// <summary>
        /// Identical offsets to OnLoadStateChanged. With both load and smart load connected,
        /// children sit 140 further left than with both disconnected.
        /// </summary>
        private static void OnSmartLoadStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is VarDeviceStruGen userControl) {
                if (e.OldValue is PartState oldValue && e.NewValue is PartState newValue) {
                    if (newValue != oldValue) {
                        if (oldValue == PartState.Disconnected || newValue == PartState.Disconnected) {
                            if (oldValue == PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        // Adds onto the current Left, so it stacks with the load
                                        // and PV shifts.
                                        element.SetValue(Canvas.LeftProperty, currentLeft - 70);
                                    }
                                }
                            }
                            if (oldValue != PartState.Disconnected) {
                                foreach (var child in userControl.MainCanvas.Children) {
                                    if (child is UserControl element) {
                                        double currentLeft = (double)element.GetValue(Canvas.LeftProperty);
                                        // This undoes the −70 applied when the smart load
                                        // connected.
                                        element.SetValue(Canvas.LeftProperty, currentLeft + 70);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 智能负载电流状态
        /// </summary>
        public CurState SmartLoadCur {
            get => (CurState)GetValue(SmartLoadCurStateProperty);
            set => SetValue(SmartLoadCurStateProperty, value);
        }
        /// <summary>
        /// The registered name "SmartLoadCur" matches the CLR property name. That name, not the
        /// field name, is what bindings and SetValue lookups by name resolve against.
        /// </summary>
        public static readonly DependencyProperty SmartLoadCurStateProperty =
            DependencyProperty.Register("SmartLoadCur", typeof(CurState), typeof(VarDeviceStruGen),
                new PropertyMetadata(CurState.None));
        #endregion
    }
}
