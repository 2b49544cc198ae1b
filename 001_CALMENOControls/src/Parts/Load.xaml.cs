/*
 * Draws a load symbol whose look follows a PartState, and shows current flow by animating small
 * Flash shapes along one of two paths. Setting State runs OnStateChanged, which undoes the old
 * state's visuals and then applies the new state's brushes, visibility and warning storyboard. A
 * DispatcherTimer polls LoadCurrent; each tick adds a Flash that moves along the charge or
 * discharge path. When that animation completes, the Flash is taken off the canvas. A queue links
 * each tick's Flash to the completion that removes it.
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
	public partial class Load
	{
		/// <summary>
		/// Defaults to Disconnected, so a new control starts with that look without the callback
		/// having run.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
			"State", typeof (PartState), typeof (Load),
			new PropertyMetadata(PartState.Disconnected, OnStateChanged));

		private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is Load load) || !(e.NewValue is PartState newValue) || !(e.OldValue is PartState oldValue)) return;

			if (newValue == oldValue) return;
			// The outer switch reverses what the old state set, and the inner switch applies the
			// new state. Example: Warning to Disconnected stops the warning storyboard, then shows
			// DisableImg and sets the disabled brushes.
			switch (oldValue)
			{
				case PartState.Unsupported:
					// Only Unsupported hides the whole canvas, so only leaving Unsupported must
					// show it again.
					load.MainCanvas.Visibility = Visibility.Visible;
					switch (newValue)
					{
						case PartState.Connected:
							load.DisableImg.Visibility = Visibility.Hidden;
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							break;
						case PartState.Disconnected:
							load.DisableImg.Visibility = Visibility.Visible;
							load.Line.Fill = load._lineDisableBrush;
							load.House.Fill = load._loadDisableBrush;
							break;
						case PartState.Warning:
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							load.DisableImg.Visibility = Visibility.Hidden;
							load.SwitchWarringStory(load._warring, true);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					break;
				case PartState.Connected:
					switch (newValue)
					{
						case PartState.Unsupported:
							load.MainCanvas.Visibility = Visibility.Hidden;
							break;
						case PartState.Disconnected:
							load.DisableImg.Visibility = Visibility.Visible;
							load.Line.Fill = load._lineDisableBrush;
							load.House.Fill = load._loadDisableBrush;
							break;
						case PartState.Warning:
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							load.SwitchWarringStory(load._warring, true);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					break;
				case PartState.Disconnected:
					// Leaving Disconnected always hides DisableImg first, including when moving to
					// Unsupported.
					load.DisableImg.Visibility = Visibility.Hidden;
					switch (newValue)
					{
						case PartState.Unsupported:
							load.MainCanvas.Visibility = Visibility.Hidden;
							break;
						case PartState.Connected:
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							break;
						case PartState.Warning:
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							load.SwitchWarringStory(load._warring, true);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					break;
				case PartState.Warning:
					// Leaving Warning stops the warning animation before the new state's visuals
					// are applied.
					load.SwitchWarringStory(load._warring, false);
					switch (newValue)
					{
						case PartState.Unsupported:
							load.MainCanvas.Visibility = Visibility.Hidden;
							break;
						case PartState.Connected:
							load.Line.Fill = load._lineEnableBrush;
							load.House.Fill = load._loadEnableBrush;
							break;
						case PartState.Disconnected:
							load.DisableImg.Visibility = Visibility.Visible;
							load.Line.Fill = load._lineDisableBrush;
							load.House.Fill = load._loadDisableBrush;
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}

					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The flag kept in _storyFlg makes repeated calls with the same value do nothing. A start
		/// only begins the storyboard if it is not marked running, and a stop only stops it if it
		/// is marked running.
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
				_warring.Stop();
				_storyFlg[sb] = false;
			}
		}

		public PartState State
		{
			get => (PartState) GetValue(StateProperty);
			set => SetValue(StateProperty, value);
		}

		/// <summary>
		/// This property has no change callback. Timer_Tick reads it on every tick instead.
		/// </summary>
		public static readonly DependencyProperty LoadCurrentProperty = DependencyProperty.Register(
			"LoadCurrent", typeof (CurState), typeof (Load), new PropertyMetadata(CurState.None));

		private readonly LinearGradientBrush _lineEnableBrush;
		private readonly LinearGradientBrush _lineDisableBrush;
		private readonly LinearGradientBrush _loadEnableBrush;
		private readonly LinearGradientBrush _loadDisableBrush;
		private readonly Storyboard _warring;

		/// <summary>
		/// Keyed by storyboard. The constructor adds _warring, so the indexer lookups in
		/// SwitchWarringStory find a key.
		/// </summary>
		private readonly Dictionary<Storyboard, bool> _storyFlg = new Dictionary<Storyboard, bool>();
		/// <summary>
		/// Holds flashes in the order they were created. Sb_Completed removes them in that same
		/// order.
		/// </summary>
		private readonly Queue<Flash> _curobjs = new Queue<Flash>();
		private readonly PathGeometry _chargePath;
		private readonly PathGeometry _dischargePath;

		public Load()
		{
			InitializeComponent();
			_lineDisableBrush = FindResource("LineDisableBrush") as LinearGradientBrush;
			_lineEnableBrush = FindResource("LineEnableBrush") as LinearGradientBrush;
			_loadDisableBrush = FindResource("LoadDisableBrush") as LinearGradientBrush;
			_loadEnableBrush = FindResource("LoadEnableBrush") as LinearGradientBrush;

			_warring = FindResource("Warring") as Storyboard;
			// Fails at construction if the Warring resource is missing, rather than later when
			// State changes.
			_storyFlg.Add(_warring ?? throw new InvalidOperationException(), false);

			// Flattened once here and reused by every tick's path animations.
			_chargePath = Charger.Data.GetFlattenedPathGeometry();
			_dischargePath = DisCharger.Data.GetFlattenedPathGeometry();

			// Ticks every 500 ms while current flows. Each animation lasts 1 s, so about two
			// flashes are on the path at once.
			var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
			timer.Tick += Timer_Tick;
			timer.Start();
			// Stopped while the control is out of the visual tree, so the dispatcher does not hold it.
			Unloaded += (s, e) => timer.Stop();
			Loaded += (s, e) => timer.Start();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// No current means no new flash. Flashes already moving still finish and are removed.
			if (LoadCurrent == CurState.None) return;

			var flash = new Flash { Width = 4.5, Height = 9 };

			var sb = new Storyboard();

			PathGeometry geometry;
			switch (LoadCurrent)
			{
				case CurState.Discharge:
					geometry = _dischargePath;
					break;
				case CurState.Charge:
					geometry = _chargePath;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			// Queued before the animation starts, so the completion handler can find it.
			_curobjs.Enqueue(flash);

			MainCanvas.Children.Add(flash);

			sb.Completed += Sb_Completed;
			// The X and Y animations use the same geometry and the same 1 s duration, so the flash
			// follows the path as a point.
			var animationX = new DoubleAnimationUsingPath
			{
				PathGeometry = geometry,
				Duration = TimeSpan.FromSeconds(1),
				Source = PathAnimationSource.X
			};

			Storyboard.SetTarget(animationX, flash);
			Storyboard.SetTargetProperty(animationX, new PropertyPath("(Canvas.Left)"));

			sb.Children.Add(animationX);


			var animationY = new DoubleAnimationUsingPath
			{
				PathGeometry = geometry,
				Duration = TimeSpan.FromSeconds(1),
				Source = PathAnimationSource.Y
			};

			Storyboard.SetTarget(animationY, flash);
			Storyboard.SetTargetProperty(animationY, new PropertyPath("(Canvas.Top)"));

			sb.Children.Add(animationY);

			sb.Begin();
		}

		/// <summary>
		/// Dequeues the oldest flash instead of using the sender. This works because every
		/// storyboard lasts 1 s and they start in tick order, so the first to complete always
		/// belongs to the front of the queue.
		/// </summary>
		private void Sb_Completed(object sender, EventArgs e)
		{
			Flash flash = _curobjs.Dequeue();
			MainCanvas.Children.Remove(flash);
		}

		public CurState LoadCurrent
		{
			get => (CurState) GetValue(LoadCurrentProperty);
			set => SetValue(LoadCurrentProperty, value);
		}
	}
}
