using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

// ReSharper disable once CheckNamespace
namespace Hardcodet.ToolTips
{
    /// <summary>
    /// Extensions for WPF components.
    /// </summary>
    public static class WpfExtensions
    {
        /// <summary>
        /// Invalidates the Layout and forces a re-calculation of all layouted controls.
        /// </summary>
        /// <param name="this">The current Element.</param>
        /// <param name="updateVisualLayer">Indicates whether to update the visual layer / immediate rendering or to wait until rendering pass.</param>
        public static void RefreshLayout(this UIElement @this, bool updateVisualLayer = false)
        {
            // Both passes are invalidated first, so the explicit Measure and UpdateLayout below
            // recompute them rather than reusing cached results.
            @this.InvalidateArrange();
            @this.InvalidateMeasure();

            if (updateVisualLayer) { @this.InvalidateVisual(); }

            // Measuring with infinite space lets the element report its unconstrained desired
            // size. UpdateLayout then runs the pending measure and arrange synchronously.
            @this.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            @this.UpdateLayout();

            // Blocks until an empty operation at Render priority has run, so work already queued
            // at higher priority is processed before returning.
            @this.Dispatcher.Invoke(() => { }, DispatcherPriority.Render);
        }

        /// <summary>
        /// Searches up the visual tree to find an object of the specified visual
        /// type.
        /// </summary>
        /// <param name="this">The reference visual to look at.</param>
        /// <typeparam name="T">The type of object to look for.</typeparam>
        /// <returns>
        /// The nearest ancestor of this type; null if the ancestor was not found.
        /// </returns>
        public static T FindVisualParent<T>(this DependencyObject @this) where T : DependencyObject
        {
            // get parent item
            DependencyObject parentObject = null;
            try
            {
                // GetParent is called only for Visuals, and any exception it throws is swallowed
                // so the logical-parent lookup below still gets a chance.
                if (@this is Visual)
                {
                    parentObject = VisualTreeHelper.GetParent(@this);
                }
            }
            catch
            {
            }

            // Elements with no visual parent, such as content elements, fall back to their logical
            // parent. An exception here ends the search with null.
            if (parentObject == null)
            {
                try
                {
                    FrameworkElement element = @this as FrameworkElement;
                    FrameworkContentElement contentElement = @this as FrameworkContentElement;

                    if (element != null)
                    {
                        parentObject = element.Parent;
                    }
                    else if (contentElement != null)
                    {
                        parentObject = contentElement.Parent;
                    }
                }
                catch
                {
                    return default(T);
                }
            }

            // we've reached the end of the tree
            if (parentObject == null) return default(T);

            // check if the parent matches the type we're looking for
            T parent = parentObject as T;
            // The starting element itself is never returned, only its ancestors. Recursion depth
            // equals the number of levels walked.
            if (parent != null)
            {
                return parent;
            }
            else
            {
                // use recursion to proceed with next level
                return FindVisualParent<T>(parentObject);
            }
        }
    }
}
