using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Diagnostics;
using System.Windows.Markup;
using System.Windows.Threading;

using DependencyObject = System.Windows.DependencyObject;

namespace Hardcodet.ToolTips
{
    /// <summary>
    /// Represents a <see cref="ContentControl"/> that presents its content 
    /// with a prominent header and footer (think "ToolTip"). It allows for
    /// three content sections:
    /// <list type="table">
    /// <item>
    /// <term>Header</term><description>Prominent heading that typically contain a title or label.</description>
    /// </item>
    /// <item>
    /// <term>Content</term><description>The actual content. Whilst this is typically the most content, headers and footers should make up at least 10% of the area.</description>
    /// </item>
    /// <item>
    /// <term>Footer</term><description>Less prominent area, such as for a description text and/or additional information. Like the header, should make up 10% of the content area.</description>
    /// </item>
    /// </list>
    /// </summary>
    [Localizability(LocalizationCategory.Text)]
    public class FullBodyContentControl : HeaderedContentControl
    {
        /// <summary>
        /// Registers this type as the default style key, so the theme style keyed by
        /// FullBodyContentControl applies instead of the one for HeaderedContentControl.
        /// </summary>
        static FullBodyContentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FullBodyContentControl), new FrameworkPropertyMetadata(typeof(FullBodyContentControl)));
        }

        /// <summary>
        /// Footer Dependency Property
        /// </summary>
        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register(nameof(Footer), typeof(object), typeof(FullBodyContentControl),
                new FrameworkPropertyMetadata(null,
                    OnFooterChanged));

        /// <summary>
        /// FooterStringFormat Dependency Property
        /// </summary>
        public static readonly DependencyProperty FooterStringFormatProperty =
            DependencyProperty.Register("FooterStringFormat", typeof(string), typeof(FullBodyContentControl),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// HasFooter Read-Only Dependency Property
        /// </summary>
        internal static readonly DependencyPropertyKey HasFooterPropertyKey
            = DependencyProperty.RegisterReadOnly(nameof(HasFooter), typeof(bool), typeof(FullBodyContentControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// HasFooter Dependency Property
        /// </summary>
        public static readonly DependencyProperty HasFooterProperty
            = HasFooterPropertyKey.DependencyProperty;

        /// <summary>
        /// FooterTemplate Dependency Property
        /// </summary>
        public static readonly DependencyProperty FooterTemplateProperty =
            DependencyProperty.Register(nameof(FooterTemplate), typeof(DataTemplate), typeof(FullBodyContentControl),
                new FrameworkPropertyMetadata(null,
                    OnFooterTemplateChanged));

        /// <summary>
        /// FooterTemplateSelector Dependency Property
        /// </summary>
        public static readonly DependencyProperty FooterTemplateSelectorProperty =
            DependencyProperty.Register(nameof(FooterTemplateSelector), typeof(DataTemplateSelector), typeof(FullBodyContentControl),
                new FrameworkPropertyMetadata(null,
                    OnFooterTemplateSelectorChanged));


        /// <summary>
        /// Gets or sets the footer.
        /// This is a simple text label or a more complex element like a <see cref="DataTemplate"/> based element.
        /// </summary>
        [Bindable(true), Category("Content")]
        [Localizability(LocalizationCategory.Label)]
        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the string format used when converting the footer object to a string.
        /// </summary>
        [Bindable(true), Category("Content")]
        [Localizability(LocalizationCategory.Label)]
        public string FooterStringFormat
        {
            get { return (string)GetValue(FooterStringFormatProperty); }
            set { SetValue(FooterStringFormatProperty, value); }
        }


        /// <summary>
        /// Handles property change notifications for the Footer property.
        /// </summary>
        /// <param name="d">The object on which the property has changed.</param>
        /// <param name="e">Event arguments that describe the old and new value.</param>
        private static void OnFooterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FullBodyContentControl source = (FullBodyContentControl)d;
            // HasFooter is true exactly when Footer is non-null. It is set before the virtual hook
            // runs, so overrides already see the new value. Until Footer first changes, HasFooter
            // keeps its registered default of false.
            source.SetValue(HasFooterPropertyKey, e.NewValue != null);
            source.OnFooterChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Called when the value of the <see cref="Footer"/> property changes.
        /// </summary>
        protected virtual void OnFooterChanged(object oldFooter, object newFooter)
        {
            // Removing the old footer before adding the new one keeps the logical tree in step,
            // because an element can have only one logical parent. Both values can be null when
            // the footer is first set or cleared. Overrides should call this base method, or the
            // footer drops out of the logical tree.
            RemoveLogicalChild(oldFooter);
            AddLogicalChild(newFooter);
        }

        /// <summary>
        /// Gets a value that indicates whether the footer content has
        /// been set.
        /// </summary>
        [Bindable(false), Browsable(false)]
        public bool HasFooter
        {
            get { return (bool)GetValue(HasFooterProperty); }
        }


        /// <summary>
        /// Gets or sets the template used to display the content of the footer. This is a dependency property.
        /// </summary>
        [Bindable(true), Category("Content")]
        public DataTemplate FooterTemplate
        {
            get { return (DataTemplate)GetValue(FooterTemplateProperty); }
            set { SetValue(FooterTemplateProperty, value); }
        }


        /// <summary>
        /// Handles changes to the <see cref="FooterTemplate"/> property.
        /// </summary>
        private static void OnFooterTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FullBodyContentControl target = (FullBodyContentControl)d;
            // Null values cast through unchanged, so the virtual hook receives null when a
            // template is cleared.
            DataTemplate oldFooterTemplate = (DataTemplate)e.OldValue;
            DataTemplate newFooterTemplate = (DataTemplate)e.NewValue;
            target.OnFooterTemplateChanged(oldFooterTemplate, newFooterTemplate);
        }


        /// <summary>
        /// Called when the value of the <see cref="FooterTemplate"/> property changes.
        /// </summary>
        /// <param name="oldFooterTemplate">The old value of the property.</param>
        /// <param name="newFooterTemplate">The new value of the property.</param>
        protected virtual void OnFooterTemplateChanged(DataTemplate oldFooterTemplate, DataTemplate newFooterTemplate)
        {
            // no handling here...subclasses may override this method to react to changes.
        }


        /// <summary>
        /// Gets or sets the template that selects which
        /// <see cref="DataTemplate"/> to use for the footer. This is a dependency property.
        /// </summary>
        [Bindable(true), Category("Content")]
        public DataTemplateSelector FooterTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(FooterTemplateSelectorProperty); }
            set { SetValue(FooterTemplateSelectorProperty, value); }
        }


        /// <summary>
        /// Handles changes to the <see cref="FooterTemplateSelector"/> property.
        /// </summary>
        private static void OnFooterTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FullBodyContentControl target = (FullBodyContentControl)d;
            DataTemplateSelector oldFooterTemplateSelector = (DataTemplateSelector)e.OldValue;
            DataTemplateSelector newFooterTemplateSelector = (DataTemplateSelector)e.NewValue;
            target.OnFooterTemplateSelectorChanged(oldFooterTemplateSelector, newFooterTemplateSelector);
        }


        /// <summary>
        /// Called when the value of the <see cref="FooterTemplateSelector"/> property changes.
        /// </summary>
        /// <param name="oldFooterTemplateSelector">The old value of the property.</param>
        /// <param name="newFooterTemplateSelector">The new value of the property.</param>
        protected virtual void OnFooterTemplateSelectorChanged(DataTemplateSelector oldFooterTemplateSelector, DataTemplateSelector newFooterTemplateSelector)
        {
            // no handling here...subclasses may override this method to react to changes.
        }

        /// <summary>
        /// Gets the logical children of the base control.
        /// </summary>
        protected internal System.Collections.IEnumerator LogicalChildren
        {
            get
            {
                return base.LogicalChildren;
            }
        }

        internal bool FooterIsNotLogical { get; private set; }

        /// <summary>
        /// Used by tracing and debugging code to generate a string that
        /// represents the context owner.
        /// </summary>
        /// <returns>
        /// A human-readable string that identifies this FullBodyContentControl.
        /// </returns>
        public override string ToString()
        {
            // GetType returns the runtime type, so subclasses report their own name.
            string s = GetType().ToString();

            string headerText = string.Empty;
            string footerText = string.Empty;
            string contentText = string.Empty;
            bool valuesDefined = false;
            // Header, Footer and Content are dependency properties, and reading them from a thread
            // other than the owning dispatcher's throws. They are read directly only when already
            // on that thread.
            if (CheckAccess())
            {
                // Element content yields null here, which string.Format prints as an empty quote
                // pair.
                headerText = Helper.ContentObjectToString(Header);
                footerText = Helper.ContentObjectToString(Footer);
                contentText = Helper.ContentObjectToString(Content);
                valuesDefined = true;
            }
            else
            {
                // copy header and content values across the dispatcher boundary
                // invoke with a 20ms timeout - if the header or content objects do
                // not return a correct string representation in time
                // we will at least return something
                Dispatcher.Invoke(DispatcherPriority.Send, new TimeSpan(0, 0, 0, 0, 20),
                                        new DispatcherOperationCallback(delegate (object o)
                                            {
                                                headerText = Helper.ContentObjectToString(Header);
                                                footerText = Helper.ContentObjectToString(Footer);
                                                contentText = Helper.ContentObjectToString(Content);
                                                valuesDefined = true;
                                                return null;
                                            }
                                        ), null);
            }

            // If the 20 ms invoke times out before the callback runs, valuesDefined stays false
            // and only the type name is returned.
            if (valuesDefined)
            {
                // For example, with Content "Body", Header "Title" and no footer this gives:
                // Hardcodet.ToolTips.FullBodyContentControl: Content: "Body", Header: "Title",
                // Footer: "".
                return string.Format("{0}: Content: \"{1}\", Header: \"{2}\", Footer: \"{3}\"", s, contentText, headerText, footerText);
            }
            return s;
        }


        internal DependencyObjectType DTypeThemeStyleKey
        {
            get { return _dType; }
        }
        private static DependencyObjectType _dType;
    }
}
