using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Hardcodet.ToolTips.UnsafeNative;

namespace Hardcodet.ToolTips
{
	/// <summary>
	/// An interactive tooltip: a popup with a header, content and footer (a
	/// <see cref="FullBodyContentControl"/>) that opens over the element after the element's
	/// ToolTipService.InitialShowDelay and closes when the mouse leaves. An interactive tooltip
	/// stays open while the mouse is over the popup itself; any other popup lets clicks through.
	/// Managed tooltips (UseManager) open only when <see cref="InteractiveToolTipManager"/> allows it.
	/// </summary>
	public class ToolTipBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(ToolTipBehavior));
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(ToolTipBehavior));
		public static readonly DependencyProperty FooterProperty = DependencyProperty.Register(nameof(Footer), typeof(object), typeof(ToolTipBehavior));
		public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register(nameof(Category), typeof(ToolTipCategory), typeof(ToolTipBehavior), new PropertyMetadata(ToolTipCategory.None));
		public static readonly DependencyProperty IsInteractiveProperty = DependencyProperty.Register(nameof(IsInteractive), typeof(bool), typeof(ToolTipBehavior), new PropertyMetadata(false));
		public static readonly DependencyProperty HasDropShadowProperty = DependencyProperty.Register(nameof(HasDropShadow), typeof(bool), typeof(ToolTipBehavior), new PropertyMetadata(true));
		public static readonly DependencyProperty UseManagerProperty = DependencyProperty.Register(nameof(UseManager), typeof(bool), typeof(ToolTipBehavior), new PropertyMetadata(true));

		public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
		public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
		public object Footer { get { return GetValue(FooterProperty); } set { SetValue(FooterProperty, value); } }
		public ToolTipCategory Category { get { return (ToolTipCategory)GetValue(CategoryProperty); } set { SetValue(CategoryProperty, value); } }
		public bool IsInteractive { get { return (bool)GetValue(IsInteractiveProperty); } set { SetValue(IsInteractiveProperty, value); } }
		public bool HasDropShadow { get { return (bool)GetValue(HasDropShadowProperty); } set { SetValue(HasDropShadowProperty, value); } }

		/// <summary>
		/// Whether the manager decides when this tooltip may open (on by default, as the
		/// manager's SetToolTip functions expect).
		/// </summary>
		public bool UseManager { get { return (bool)GetValue(UseManagerProperty); } set { SetValue(UseManagerProperty, value); } }

		/// <summary>
		/// The popup, created when the behavior is attached.
		/// </summary>
		public Popup Popup { get; private set; }

		private DependencyObject element;
		private readonly DispatcherTimer showTimer = new DispatcherTimer();
		private readonly DispatcherTimer closeTimer = new DispatcherTimer();

		public ToolTipBehavior()
		{
			showTimer.Tick += (s, e) => { showTimer.Stop(); OpenPopup(); };
			closeTimer.Tick += (s, e) => { closeTimer.Stop(); ClosePopup(null, false); };
		}

		public DependencyObject GetAssociatedObject()
		{
			return (DependencyObject)AssociatedObject ?? element;
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AttachToElement(AssociatedObject);
		}

		protected override void OnDetaching()
		{
			DetachFromElement(AssociatedObject);
			base.OnDetaching();
		}

		/// <summary>
		/// Hooks the tooltip to an element; a ContentElement, which has no behavior collection, is
		/// attached this way directly.
		/// </summary>
		public void AttachToElement(DependencyObject target)
		{
			element = target;
			var body = new FullBodyContentControl();
			body.SetBinding(HeaderedContentControl.HeaderProperty, new System.Windows.Data.Binding(nameof(Header)) { Source = this });
			body.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding(nameof(Content)) { Source = this });
			body.SetBinding(FullBodyContentControl.FooterProperty, new System.Windows.Data.Binding(nameof(Footer)) { Source = this });
			var border = new Border
			{
				Child = body,
				Background = SystemColors.InfoBrush,
				BorderBrush = CategoryBrush(Category),
				BorderThickness = new Thickness(Category == ToolTipCategory.None ? 1 : 2),
				Padding = new Thickness(6),
				Margin = new Thickness(0, 0, 6, 6),
				Effect = HasDropShadow ? new DropShadowEffect { ShadowDepth = 3, Opacity = 0.4 } : null
			};
			Popup = new Popup
			{
				Child = border,
				PlacementTarget = target as UIElement,
				Placement = PlacementMode.Mouse,
				AllowsTransparency = true,
				StaysOpen = true
			};
			Popup.Opened += Popup_Opened;
			Popup.MouseEnter += (s, e) => closeTimer.Stop();
			Popup.MouseLeave += (s, e) => HideAndClose(false);
			if (target is UIElement uiElement)
			{
				uiElement.MouseEnter += Element_MouseEnter;
				uiElement.MouseLeave += Element_MouseLeave;
			}
			else if (target is ContentElement contentElement)
			{
				contentElement.MouseEnter += Element_MouseEnter;
				contentElement.MouseLeave += Element_MouseLeave;
			}
		}

		public void DetachFromElement(DependencyObject target)
		{
			if (target is UIElement uiElement)
			{
				uiElement.MouseEnter -= Element_MouseEnter;
				uiElement.MouseLeave -= Element_MouseLeave;
			}
			else if (target is ContentElement contentElement)
			{
				contentElement.MouseEnter -= Element_MouseEnter;
				contentElement.MouseLeave -= Element_MouseLeave;
			}
			showTimer.Stop();
			closeTimer.Stop();
			if (Popup != null) Popup.IsOpen = false;
			InteractiveToolTipManager.UnregisterToolTip(this);
			element = null;
		}

		/// <summary>
		/// Opens the popup now, or after the element's initial show delay; false when the manager
		/// refuses it.
		/// </summary>
		public bool ShowPopup(bool immediate)
		{
			if (Popup == null || !InteractiveToolTipManager.GetCanShowToolTip(this)) return false;
			closeTimer.Stop();
			if (immediate) return OpenPopup();
			showTimer.Interval = TimeSpan.FromMilliseconds(ToolTipService.GetInitialShowDelay(GetAssociatedObject()));
			showTimer.Start();
			return true;
		}

		/// <summary>
		/// Cancels a pending show and closes the popup, now or (for an interactive tooltip, which
		/// the mouse may be moving into) after the element's between-show delay.
		/// </summary>
		public bool HideAndClose(bool immediate)
		{
			showTimer.Stop();
			if (Popup == null || !Popup.IsOpen) return true;
			if (immediate || !IsInteractive) return ClosePopup(null, true);
			closeTimer.Interval = TimeSpan.FromMilliseconds(ToolTipService.GetBetweenShowDelay(GetAssociatedObject()));
			closeTimer.Start();
			return true;
		}

		/// <summary>
		/// Closes the popup; without force an interactive popup under the mouse stays open.
		/// </summary>
		public bool ClosePopup(object sender, bool force)
		{
			if (Popup == null) return true;
			if (!force && IsInteractive && Popup.IsMouseOver) return false;
			Popup.IsOpen = false;
			return true;
		}

		/// <summary>
		/// A system tooltip opens while this popup is open: the manager's action decides which one
		/// stays.
		/// </summary>
		public void OnSystemToolTipOpening(object sender, ToolTipEventArgs e)
		{
			var action = InteractiveToolTipManager.ToolTipOpenCheckAction;
			if (!action.HasFlag(InteractiveToolTipManager.ToolTipOpenCheckActions.DisplayInteractiveToolTip))
				ClosePopup(sender, true);
			if (e != null && !action.HasFlag(InteractiveToolTipManager.ToolTipOpenCheckActions.DisplaySystemToolTip))
				e.Handled = true;
		}

		private bool OpenPopup()
		{
			Popup.IsOpen = true;
			return Popup.IsOpen;
		}

		private void Popup_Opened(object sender, EventArgs e)
		{
			// A tooltip that is not interactive lets the mouse through to what lies beneath.
			var source = PresentationSource.FromVisual(Popup.Child) as HwndSource;
			if (source == null) return;
			if (IsInteractive) WindowsServices.ClearWindowExTransparent(source.Handle, (FrameworkElement)Popup.Child);
			else WindowsServices.SetWindowExTransparent(source.Handle);
		}

		private void Element_MouseEnter(object sender, MouseEventArgs e)
		{
			ShowPopup(false);
		}

		private void Element_MouseLeave(object sender, MouseEventArgs e)
		{
			HideAndClose(false);
		}

		private static Brush CategoryBrush(ToolTipCategory category)
		{
			switch (category)
			{
				case ToolTipCategory.Informational: return Brushes.SteelBlue;
				case ToolTipCategory.Warning: return Brushes.DarkOrange;
				case ToolTipCategory.Error: return Brushes.Firebrick;
				default: return SystemColors.ControlDarkBrush;
			}
		}
	}
}
