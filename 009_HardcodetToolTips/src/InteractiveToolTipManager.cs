using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
namespace Hardcodet.ToolTips
{
	/// <summary>
	/// Global settings and functions for interactive tooltips.
	/// </summary>
	public static class InteractiveToolTipManager
	{
		#region Properties

		/// <summary>
		/// Gets or sets whether only one managed tooltip may be open at a time.
		/// If set to true, other open tooltips registered to the
		/// <see cref="InteractiveToolTipManager"/> are closed before a tooltip is shown.
		/// </summary>
		/// <value><c>true</c> if only a single tooltip is visible; otherwise, <c>false</c>.</value>
		public static bool SingleVisibleInstance { get; set; }

		/// <summary>
		/// Gets or sets whether or not the interactive tooltips
		/// by default has a drop shadow.
		/// </summary>
		public static bool HasDropShadowByDefault { get; set; }

		/// <summary>
		/// Defines what controls are being queried for a content inside their regular IsOpen or ToolTip property.
		/// </summary>
		public static ToolTipOpenCheckValues ToolTipOpenCheck { get; set; }

		/// <summary>
		/// Defines what happens when a control and its corresponding popup both request to be opened.
		/// Currently, the interactive tooltip can be closed, or the system tooltip can be hidden.
		/// </summary>
		public static ToolTipOpenCheckActions ToolTipOpenCheckAction { get; set; }

		[Flags]
		public enum ToolTipOpenCheckValues
		{
			Disable = 0,
			CheckElement = 1,
			CheckTemplatedChild = 2,
			CheckVisualToolTipParent = 4,
			CheckTemplatedChildVisualToolTipParent = 8,
			All = 15,
		}

		[Flags]
		public enum ToolTipOpenCheckActions
		{
			DisplayNone = 0,
			DisplaySystemToolTip = 1,
			DisplayInteractiveToolTip = 2,
			DisplayBoth = 3,
		}

		#endregion

		/// <summary>
		/// Maps each managed behavior to the element it was set on. Entries are only added when the
		/// behavior's UseManager is true, so unmanaged behaviors never appear here.
		/// </summary>
		private static Dictionary<ToolTipBehavior, DependencyObject> _attachedBehaviors = new Dictionary<ToolTipBehavior, DependencyObject>();

		static InteractiveToolTipManager()
		{
			EventManager.RegisterClassHandler(typeof (FrameworkElement),
				FrameworkElement.ToolTipOpeningEvent, new ToolTipEventHandler(OnSystemToolTipOpening));

			EventManager.RegisterClassHandler(typeof(FrameworkContentElement),
				FrameworkContentElement.ToolTipOpeningEvent, new ToolTipEventHandler(OnSystemToolTipOpening));

			SingleVisibleInstance = true;
			HasDropShadowByDefault = true;
			ToolTipOpenCheck = ToolTipOpenCheckValues.CheckElement | ToolTipOpenCheckValues.CheckVisualToolTipParent;
			ToolTipOpenCheckAction = ToolTipOpenCheckActions.DisplaySystemToolTip;
		}

		#region EventHandler

		private static void OnSystemToolTipOpening(object sender, ToolTipEventArgs e)
		{
			_reactToSystemToolTipOpening(sender, e, _attachedBehaviors.Keys);
		}

		#endregion

		#region Single Tooltip Helpers

		public static void SetToolTip(DependencyObject element, ToolTipBehavior config)
		{
			_setToolTip(element, config);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, bool isInteractive = false)
		{
			return _setToolTip(element, content, null, null, ToolTipCategory.None, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, object header, bool isInteractive = false)
		{
			return _setToolTip(element, content, header, null, ToolTipCategory.None, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="footer">The tooltip's footer.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, object header, object footer, bool isInteractive = false)
		{
			return _setToolTip(element, content, header, footer, ToolTipCategory.None, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, ToolTipCategory category, bool isInteractive = false)
		{
			return _setToolTip(element, content, null, null, category, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, object header, ToolTipCategory category, bool isInteractive = false)
		{
			return _setToolTip(element, content, header, null, category, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="footer">The tooltip's footer.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetToolTip(DependencyObject element, object content, object header, object footer, ToolTipCategory category, bool isInteractive = false)
		{
			return _setToolTip(element, content, header, footer, category, isInteractive);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content)
		{
			return _setToolTip(element, content, null, null, ToolTipCategory.None, true);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content, object header)
		{
			return _setToolTip(element, content, header, null, ToolTipCategory.None, true);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="footer">The tooltip's footer.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content, object header, object footer)
		{
			return _setToolTip(element, content, header, footer, ToolTipCategory.None, true);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content, ToolTipCategory category)
		{
			return _setToolTip(element, content, null, null, category, true);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content, object header, ToolTipCategory category)
		{
			return _setToolTip(element, content, header, null, category, true);
		}

		/// <summary>
		/// Sets a tooltip with interactive content.
		/// </summary>
		/// <param name="element">The owning element.</param>
		/// <param name="content">The tooltip's content.</param>
		/// <param name="header">The tooltip's header.</param>
		/// <param name="footer">The tooltip's footer.</param>
		/// <param name="category">The tooltip's stacking category compared to tooltips from other categories.</param>
		/// <returns></returns>
		public static ToolTipBehavior SetInteractiveToolTip(DependencyObject element, object content, object header, 
			object footer, ToolTipCategory category)
		{
			return _setToolTip(element, content, header, footer, category, true);
		}

		/// <summary>
		/// Removes an interactive tooltip from a given element.
		/// </summary>
		/// <param name="element">The target element.</param>
		public static void ClearToolTip(DependencyObject element)
		{
			_clearToolTip(element);
		}

		#endregion

		#region Registration and access

		/// <summary>
		/// Registers a tooltip behavior for immediate display (e.g. after an element has been clicked).
		/// </summary>
		/// <param name="behavior">The behavior that registers to be displayed when commanded via the manager.
		/// Pass the behavior to this function that are managed by this InteractiveToolTipManager class only, 
		/// e.g. via the SetToolTip function family or that have its UseManager property set to true manually.</param>
		/// <param name="element">Their corresponding DependencyObject, e.g. the UIElement the interactive tooltip has been bound to.
		/// This refers to the argument given to the corresponding SetToolTip function when the behavior has been set.</param>
		public static void RegisterToolTip(ToolTipBehavior behavior, DependencyObject element)
		{
			if (behavior.UseManager)
			{
				_attachedBehaviors[behavior] = element;
			}
		}

		public static void UnregisterToolTip(ToolTipBehavior behavior)
		{ 
			if (_attachedBehaviors.ContainsKey(behavior))
			{
				_attachedBehaviors.Remove(behavior);
			}
		}

		/// <summary>
		/// Commands to open the tooltip given to the given element's tooltip behavior.
		/// The behavior must have its UseManager property set to true and
		/// RegisterToolTip must be called to register it to the manager.
		/// This occurs when you use the SetToolTip functions of the InteractiveToolTipManager class.
		/// </summary>
		/// <param name="element">The element with the interactive tooltip behavior. The element must be registered
		/// to the manager by the RegisterToolTip function.</param>
		/// <param name="immediate">If false, a delay specified by the popup's InitialShowDelay property is applied.</param>
		/// <remarks>To retrieve the behavior instances for the given element, use the GetToolTip method.</remarks>
		public static bool ShowToolTip(DependencyObject element, bool immediate = false)
		{
			// Unregistered elements return false without touching any behavior. SingleOrDefault
			// below throws if two behaviors map to the same element, and the exception propagates
			// to the caller.
			if (!_attachedBehaviors.ContainsValue(element))
				return false;

			// The lookup scans every entry, so its cost grows linearly with the number of
			// registered tooltips.
			return ShowToolTip(_attachedBehaviors.Where(b => b.Value == element)
				.Select(b => b.Key).SingleOrDefault(), immediate);
		}

		/// <summary>
		/// Commands to open the given tooltip behavior.
		/// </summary>
		/// <param name="behavior">The interactive tooltip behavior.</param>
		/// <param name="immediate">If false, a delay specified by the popup's InitialShowDelay property is applied.</param>
		/// <remarks>This function is useful if you want to access the behavior instance itself, or use bindings via XAML.</remarks>
		public static bool ShowToolTip(ToolTipBehavior behavior, bool immediate = false)
		{
			return behavior?.ShowPopup(immediate) ?? false;
		}


		/// <summary>
		/// Commands to close the tooltip given to the given element's tooltip behavior.
		/// The behavior must have its UseManager property set to true and
		/// RegisterToolTip must be called to register it to the manager.
		/// This occurs when you use the SetToolTip functions of the InteractiveToolTipManager class.
		/// </summary>
		/// <param name="element">The element with the interactive tooltip behavior. The element must be registered
		/// to the manager by the RegisterToolTip function.</param>
		/// <param name="immediate">Whether the tooltip is closed immediately.</param>
		/// <remarks>To retrieve the behavior instances for the given element, use the GetToolTip method.</remarks>
		public static bool HideToolTip(DependencyObject element, bool immediate = false)
		{
			// Same rule as ShowToolTip: false for unregistered elements, and an exception if more
			// than one behavior points at the element.
			if (!_attachedBehaviors.ContainsValue(element))
				return false;

			return HideToolTip(_attachedBehaviors.Where(b => b.Value == element)
				.Select(b => b.Key).SingleOrDefault(), immediate);
		}

		/// <summary>
		/// Commands to close the given tooltip behavior.
		/// </summary>
		/// <param name="behavior">The interactive tooltip behavior.</param>
		/// <param name="immediate">Whether the tooltip is closed immediately.</param>
		/// <remarks>This function is useful if you want to access the behavior instance itself, or use bindings via XAML.</remarks>
		public static bool HideToolTip(ToolTipBehavior behavior, bool immediate = false)
		{
			return behavior != null && behavior.HideAndClose(immediate);
		}

		/// <summary>
		/// Gets the tooltip that has been registered to the RegisterToolTip() function,
		/// or assigned to a specific element via the SetToolTip function family.
		/// </summary>
		/// <param name="element">The element the tooltip behavior is bound to.
		/// This corresponds to the DependencyObject argument that has been used when calling
		/// the RegisterToolTip() method manually or automatically by a SetToolTip function.</param>
		/// <returns>The tooltip behavior that has been associated with the element, or null otherwise.</returns>
		public static ToolTipBehavior GetToolTip(DependencyObject element)
		{
			// Returns null rather than throwing for unknown elements. Duplicate mappings still
			// make SingleOrDefault throw.
			if (!_attachedBehaviors.ContainsValue(element))
				return null;

			return _attachedBehaviors.Where(b => b.Value == element)
				.Select(b => b.Key).SingleOrDefault();
		}

		/// <summary>
		/// Informs the registered interactive tooltips that a system tooltip is opening,
		/// either all of them or only the one of the given element.
		/// </summary>
		public static void ReactToSystemToolTipOpening(DependencyObject element = null)
		{
			if (element == null)
			{
				// PERF: React over all instances
				_reactToSystemToolTipOpening(null, null, _attachedBehaviors.Keys);
			}
			else
			{
				// PERF: React over only one instance by using the element argument
				var behavior = _attachedBehaviors.Where(b => b.Value == element)
					.Select(b => b.Key).FirstOrDefault();

				_reactToSystemToolTipOpening(element, null, new[] { behavior });
			}
		}
		/// <summary>
		/// The wrapper rejects null at the call site. A default-constructed wrapper makes Value
		/// throw NullReferenceException instead.
		/// </summary>
		public static void ReactToSystemToolTipOpening(NonNullable<ToolTipBehavior> behavior)
		{
			// PERF: React over only one instance by using the behavior argument
			_reactToSystemToolTipOpening(behavior.Value.GetAssociatedObject(), null, new[] { behavior.Value });
		}

		#endregion

		/// <summary>
		/// Decides whether a behavior may open its popup. The steps run in a fixed order: the
		/// system tooltip conflict check, then closing other popups, then the registration check.
		/// Any exception yields false.
		/// </summary>
		internal static bool GetCanShowToolTip(ToolTipBehavior behavior)
		{
			try
			{
				// Unmanaged behaviors bypass every manager rule, including single-instance
				// closing.
				if (!behavior.UseManager)
					return true;

				if (ToolTipOpenCheck != ToolTipOpenCheckValues.Disable)
				{
					var target = behavior.GetAssociatedObject();
					if (target != null &&
						InteractiveToolTipManager.GetIsSystemToolTipOpen(target, out ToolTip toolTip))
					{
						// Without DisplaySystemToolTip, the system tooltip is closed so the
						// interactive one can take its place. With the default
						// DisplaySystemToolTip alone, the system tooltip stays open and the
						// interactive request is refused below.
						if (!ToolTipOpenCheckAction.HasFlag(ToolTipOpenCheckActions.DisplaySystemToolTip))
						{
							// INV: Hide the standard system popup controlled solely by the framework
							//      to display the interactive popup controlled by this framework.
							ToolTip openToolTip = toolTip ??
								InteractiveToolTipManager.GetOpenSystemToolTip(target);

							if (openToolTip != null && openToolTip.IsOpen)
							{
								openToolTip.IsOpen = false;
							}
						}

						// INV: Cancel this request to display the interactive popup
						if (!ToolTipOpenCheckAction.HasFlag(ToolTipOpenCheckActions.DisplayInteractiveToolTip))
							return false;
					}
				}

				// Closing runs before the registration check, so an unregistered managed behavior
				// can still close other popups and then be refused.
				if (InteractiveToolTipManager.SingleVisibleInstance)
				{
					foreach (var b in _attachedBehaviors.Keys)
					{
						if (b == null || b.Popup == null)
							continue;

						if (b.Popup.IsOpen)
						{
							// If any open popup refuses to close, the new one is not shown. Popups
							// closed earlier in this loop stay closed.
							if (!b.ClosePopup(null, true))
								return false;
						}
					}
				}

				// NOTE: If the behavior is not from this manager, do not show its interactive tooltip
				return _attachedBehaviors.ContainsKey(behavior);
			}
			catch { }
			// Reached only after an exception swallowed by the empty catch.
			return false;
		}

		/// <summary>
		/// Checks whether the current UIElement should execute the tooltip popup of its
		/// attached ToolTipBehavior by the manager. This occurs if a system tooltip
		/// has been shown for this UIElement.
		/// </summary>
		/// <param name="element">The VisualElement to check the system tooltip condition for.</param>
		internal static bool GetIsSystemToolTipOpen(DependencyObject element, out ToolTip toolTip, bool getIfNotNull = false, bool templateChildOnly = false)
		{
			// The checks run in the order of the flags and return at the first hit, so toolTip
			// comes from whichever check matched first. It may be null even when the result is
			// true.
			toolTip = null;

			// NOTE: Check if any system tooltip is visible
			if (ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckElement) && !templateChildOnly)
			{
				try
				{
					// NOTE: This system tooltip is shown at a similar position as the custom one.
					//       It is dynamically generated, its ToolTip object can be a string or structure this way.
					if (ToolTipService.GetIsOpen(element) ||
						getIfNotNull && ToolTipService.GetToolTip(element) != null)
					{
						// ToolTip content is often a string, not a DependencyObject. In that case
						// the helper returns null and toolTip stays null while the result is true.
						toolTip = _getVisualToolTipParent(element);
						return true;
					}
				}
				catch { }
			}

			// NOTE: Check if any control tooltip is visible
			if (ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckVisualToolTipParent) && !templateChildOnly)
			{
				try
				{
					var popup = _getVisualToolTipParent(element);
					if (popup != null && (popup.IsOpen || getIfNotNull))
					{
						toolTip = popup;
						return true;
					}
				}
				catch { }
			}

			// Only Control instances with a visual child are inspected. GetChild throws when the
			// child count is 0, and the catch turns that into false.
			if (ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckTemplatedChild) ||
				ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckTemplatedChildVisualToolTipParent))
			{
				try
				{
					// NOTE: This must be used if required to support the interactive tooltip for control elements
					//       but the user would like to make use of the system tooltip as well.
					var control = element as Control;
					if (control != null)
					{
						// PERF: Use the first template child only, do not go through all children.
						var child = VisualTreeHelper.GetChild(control, 0);
						if (ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckTemplatedChild))
						{
							try
							{
								if (ToolTipService.GetIsOpen(child) ||
									getIfNotNull && ToolTipService.GetToolTip(child) != null)
								{
									toolTip = _getVisualToolTipParent(child);
									return true;
								}
							}
							catch { }
						}

						if (ToolTipOpenCheck.HasFlag(ToolTipOpenCheckValues.CheckTemplatedChildVisualToolTipParent))
						{
							try
							{
								var popup = _getVisualToolTipParent(child);
								if (popup != null && (popup.IsOpen || getIfNotNull))
								{
									toolTip = popup;
									return true;
								}
							}
							catch { }
						}
					}
				}
				catch { }
			}

			return false;
		}

		/// <summary>
		/// Returns only the ToolTip found, discarding the bool, so a null result cannot distinguish
		/// "nothing open" from "open but no ToolTip container found".
		/// </summary>
		internal static ToolTip GetOpenSystemToolTip(DependencyObject element, bool getIfNotNull = false, bool templateChildOnly = false)
		{
			ToolTip toolTip;
			InteractiveToolTipManager.GetIsSystemToolTipOpen(element, out toolTip, getIfNotNull, templateChildOnly);
			return toolTip;
		}

		private static ToolTipBehavior _setToolTip(DependencyObject element, object content, object header, 
			object footer, ToolTipCategory category, bool isInteractive)
		{
			// The drop shadow default is read when the behavior is created, so later changes to
			// HasDropShadowByDefault do not affect existing tooltips.
			var ttb = new ToolTipBehavior
			{
				Category = category,
				Content = content,
				IsInteractive = isInteractive,
				HasDropShadow = InteractiveToolTipManager.HasDropShadowByDefault
			};

			if (header != null)
				ttb.Header = header;

			if (footer != null)
				ttb.Footer = footer;

			// A null element still returns a configured behavior, but it is neither attached nor
			// registered.
			if (element != null)
			{
				_setToolTip(element, ttb);
			}

			return ttb;
		}

		private static void _setToolTip(DependencyObject element, ToolTipBehavior ttb)
		{
			// Clearing first removes any earlier manager tooltip on the element, which keeps one
			// behavior per element for the Single lookups. For a ContentElement this returns null,
			// and that branch must not use the result.
			var behaviors = _clearToolTip(element);

			// NOTE: If the target object is derived from ContentElement, attach the behavior directly
			//       instead of adding it to the element's behavior collection.
			if (element is ContentElement)
			{
				ttb.AttachToElement(element);
			}
			else
			{
				behaviors.Add(ttb);
			}

			// Registration happens after attaching and only if UseManager is true. Otherwise the
			// behavior is attached but the manager ignores it.
			RegisterToolTip(ttb, element);
		}

		/// <summary>
		/// Removes every manager-registered behavior on the element from both the element and the
		/// map. Returns the element's behavior collection, or null for a ContentElement.
		/// </summary>
		private static BehaviorCollection _clearToolTip(DependencyObject element)
		{
			if (element is ContentElement)
			{
				if (_attachedBehaviors.ContainsValue(element))
				{
					var ttb = _attachedBehaviors.Where(b => b.Value == element)
						.Select(b => b.Key).SingleOrDefault();

					if (ttb != null)
					{
						// A ContentElement cannot host an Interaction behavior collection, so the
						// behavior is detached by hand.
						ttb.DetachFromElement(element);
						_attachedBehaviors.Remove(ttb);
					}
				}

				return null;
			}

			var behaviors = Interaction.GetBehaviors(element);

			// ToList copies the matches so the dictionary can be modified inside the loop.
			var attachedBehaviorsToRemove = _attachedBehaviors.Where(b => b.Value == element)
				.Select(b => b.Key).ToList();

			foreach (var ttb in attachedBehaviorsToRemove)
			{
				behaviors.Remove(ttb);
				_attachedBehaviors.Remove(ttb);
			}

			return behaviors;
		}

		/// <summary>
		/// Walks up from the ToolTip content to its enclosing ToolTip. Returns null when the
		/// content is not a DependencyObject or has no ToolTip ancestor.
		/// </summary>
		static ToolTip _getVisualToolTipParent(DependencyObject element)
		{
			// NOTE: The control has no ToolTip set
			var child = ToolTipService.GetToolTip(element) as DependencyObject;
			if (child == null)
				return null;

			return WpfExtensions.FindVisualParent<ToolTip>(child);
		}

		/// <summary>
		/// Fires if a ToolTip is supposed to open.
		/// Informs every given interactive tooltip whose popup is open
		/// that the system wants to open a tooltip.
		/// </summary>
		private static void _reactToSystemToolTipOpening(object sender, ToolTipEventArgs e, IEnumerable<ToolTipBehavior> behaviorsToInform)
		{
			foreach (var ttb in behaviorsToInform)
			{
				try
				{
					if (ttb != null && ttb.Popup != null && ttb.Popup.IsOpen)
					{
						// A null sender, from the public overloads, falls back to the behavior's
						// own element. Only popups that are currently open are notified, and an
						// exception from one behavior does not stop the others.
						ttb.OnSystemToolTipOpening(sender ?? ttb.GetAssociatedObject(), e);
					}
				}
				catch { }
			}
		}
	}

	/// <summary>
	/// Wraps a reference that must not be null.
	/// </summary>
	public struct NonNullable<T> where T : class
	{
		public NonNullable(T value)
		{
			// For a reference type, default(T) is always null, so this branch always throws on
			// null input.
			if (value == null)
			{
				value = default(T);
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
			}

			this.value = value;
		}

		private readonly T value;

		public T Value
		{
			get
			{
				// A struct made with default or the parameterless constructor skips the
				// constructor check, so null is caught here on access instead.
				if (value == null)
				{
					// NOTE: Value is only null when this wrapper is created with 'default' or 'new'
					throw new NullReferenceException();
				}
				return value;
			}
		}

		public static implicit operator NonNullable<T>(T value)
		{
			return new NonNullable<T>(value);
		}

		public static implicit operator T(NonNullable<T> wrapper)
		{
			return wrapper.Value;
		}

		#region Equality

		/// <summary>
		/// Checks whether the underlying references are equal.
		/// If one operand is a default struct, it fails.
		/// </summary>
		public static bool operator ==(NonNullable<T> a, NonNullable<T> b)
		{
			// INV: Any struct that wasn't assigned by constructor or implicitly fails in the following function.
			if (a.value == null || b.value == null)
				return false;

			// T is only constrained to class, so this == compares references.
			return a.value == b.value;
		}

		/// <summary>
		/// Checks whether the underlying references are unequal.
		/// If one operand is a default struct, it fails.
		/// </summary>
		public static bool operator !=(NonNullable<T> a, NonNullable<T> b)
		{
			// INV: Any struct that wasn't assigned by constructor or implicitly fails in the following function.
			if (a.value == null || b.value == null)
				return false;

			return a.value != b.value;
		}

		#endregion
	}
}
