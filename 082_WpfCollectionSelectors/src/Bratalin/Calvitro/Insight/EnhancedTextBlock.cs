/*
 * Extends TextBlock so that it reports whether its text is wider than the room it has, through two
 * read-only dependency properties, and raises TextChanged when the text changes. Several paths
 * lead to _setIsTextTrimmed: setting Text directly, a binding updating Text (through
 * TargetUpdated), a render size change and, when UpdateOnSizeChanged is on, SizeChanged on the
 * control or its parent. _setIsTextTrimmed measures the text with FormattedText and compares it
 * with the available width. The SizeChanged handlers are attached lazily, on a render size change.
 * GetInlineText flattens inline content to plain text and is shared with
 * TextValueTrimMultiConverter.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Bratalin.Calvitro.Insight
{
  public class EnhancedTextBlock : TextBlock
  {
    /// <summary>
    /// Only this assembly holds the key, so bindings and styles can read IsTextTrimmed but cannot
    /// set it.
    /// </summary>
    internal static readonly DependencyPropertyKey IsTextTrimmedKey =
      DependencyProperty.RegisterReadOnly("IsTextTrimmed", typeof(Boolean), typeof(EnhancedTextBlock),
      new PropertyMetadata(false));
    public static readonly DependencyProperty IsTextTrimmedProperty =
      IsTextTrimmedKey.DependencyProperty;
    /// <summary>
    /// True when TextTrimming is not None and the measured text is wider than the render width
    /// minus the horizontal padding.
    /// </summary>
    public Boolean IsTextTrimmed => (Boolean)GetValue(IsTextTrimmedProperty);

    internal static readonly DependencyPropertyKey IsTextOverflowingKey =
    DependencyProperty.RegisterReadOnly("IsTextOverflowing", typeof(Boolean), typeof(EnhancedTextBlock),
    new PropertyMetadata(false));
    public static readonly DependencyProperty IsTextOverflowingProperty =
      IsTextOverflowingKey.DependencyProperty;
    /// <summary>
    /// True when the measured text is wider than the available width, whatever TextTrimming is; how
    /// that width is found depends on UpdateOnSizeChanged.
    /// </summary>
    public Boolean IsTextOverflowing => (Boolean)GetValue(IsTextOverflowingProperty);

    public static readonly DependencyProperty ToolTipRemoveAndWrapOnProperty =
      DependencyProperty.Register("ToolTipRemoveAndWrapOn", typeof(String), typeof(EnhancedTextBlock), new PropertyMetadata(null));
    public String ToolTipRemoveAndWrapOn
    {
      get { return (String)GetValue(ToolTipRemoveAndWrapOnProperty); }
      set { SetValue(ToolTipRemoveAndWrapOnProperty, value); }
    }

    /// <summary>
    /// Checked on every render size change, so the SizeChanged handlers are attached at the first
    /// one after this becomes true; it also switches overflow to use ActualWidth capped by the
    /// parent's width.
    /// </summary>
    public static readonly DependencyProperty UpdateOnSizeChangedProperty =
      DependencyProperty.Register("UpdateOnSizeChanged", typeof(Boolean), typeof(EnhancedTextBlock), new PropertyMetadata(false));
    public Boolean UpdateOnSizeChanged
    {
      get { return (Boolean)GetValue(UpdateOnSizeChangedProperty); }
      set { SetValue(UpdateOnSizeChangedProperty, value); }
    }

    /// <summary>
    /// Hides TextBlock.Text, so the trim check and TextChanged run only when code goes through this
    /// property; bindings call SetValue directly and are covered by TargetUpdated instead.
    /// </summary>
    [Localizability(LocalizationCategory.Text)]
    public String Text
    {
      get { return (String)GetValue(TextBlock.TextProperty); }
      set
      {
        // Assigning a string that is equal under invariant-culture comparison skips both the
        // re-measure and the event.
        Boolean isChanged = !((String)GetValue(TextBlock.TextProperty)).Equals(value, StringComparison.InvariantCulture);
        // The value is stored before measuring, so _setIsTextTrimmed sees the new text.
        SetValue(TextBlock.TextProperty, value);
        if (isChanged)
        {
          // Measuring comes first so that TextChanged handlers already see the updated
          // IsTextTrimmed and IsTextOverflowing.
          this._setIsTextTrimmed();
          this.TextChanged?.Invoke();
        }
      }
    }

    public EnhancedTextBlock()
    {
      this.setupBindingUpdateNotifications();
    }
    public EnhancedTextBlock(Inline inline) : base(inline)
    {
      this.setupBindingUpdateNotifications();
    }
    public EnhancedTextBlock(String text)
    {
      this.Text = text;
      this.setupBindingUpdateNotifications();
    }

    private void setupBindingUpdateNotifications()
    {
      // Removing before adding keeps a single subscription even if this runs more than once.
      this.TargetUpdated -= new EventHandler<DataTransferEventArgs>(EnhancedTextBlock_TargetUpdated);
      this.TargetUpdated += new EventHandler<DataTransferEventArgs>(EnhancedTextBlock_TargetUpdated);
    }

    /// <summary>
    /// Raised only for bindings with NotifyOnTargetUpdated; filtered to TextProperty because other
    /// bound properties raise the same event.
    /// </summary>
    private void EnhancedTextBlock_TargetUpdated(object sender, DataTransferEventArgs e)
    {
      if (e.Property == TextBlock.TextProperty)
      {
        this._setIsTextTrimmed();
        this.TextChanged?.Invoke();
      }
    }

    /// <summary>
    /// Raised when the Text property is changed directly, or when a binding on Text updates its target
    /// and raises TargetUpdated (NotifyOnTargetUpdated must be set on the binding).
    /// </summary>
    public event Action TextChanged;

    #region Track Text Length Overflows

    /// <summary>
    /// Guard flags so that repeated render size changes do not attach the same handler again.
    /// </summary>
    private Boolean _sizeChangedSetupDone = false;
    private Boolean _parentSizeChangedSetupDone = false;
    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      // Now that we're onscreen, setup a SizeChanged
      this._setupSizeChanged();

      // Storing the size before base, which raises SizeChanged, makes the self handler skip that
      // matching event, so the text is measured once, after base.
      _lastNewSize = sizeInfo.NewSize;
      base.OnRenderSizeChanged(sizeInfo);
      this._setIsTextTrimmed();
    }
    
    private Size _lastNewSize = new Size();
    /// <summary>
    /// _lastNewSize is shared by both event sources, so a parent event is skipped when the parent's
    /// new size equals the last size seen from either.
    /// </summary>
    private void EnhancedTextBlockOrParent_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (this._lastNewSize != e.NewSize)
      {
        this._lastNewSize = e.NewSize;
        this._setIsTextTrimmed();
      }
    }

    private void _setIsTextTrimmed()
    {
      // When Text is empty but the content was given as Inlines, the flattened inline text is
      // measured instead.
      FormattedText ft = new FormattedText((String.IsNullOrEmpty(this.Text) && this.Inlines.Count > 0) ? GetInlineText(this.Inlines) : this.Text,
                                           System.Globalization.CultureInfo.CurrentCulture, this.FlowDirection,
                                           new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                                           this.FontSize, this.Foreground);
      // Rounding to 5 places stops tiny floating-point noise from flipping the result; for
      // example, 100.0000000001 against 100 gives 100 against 100, so the text is not overflowing.
      Double rawSize = Math.Round(ft.Width, 5);
      // Example: a render width of 120 with padding 4 and 4 leaves 112, so text measured at 115
      // counts as overflowing.
      Double actualSizeTrimmed = Math.Round(this.RenderSize.Width - this.Padding.Left - this.Padding.Right, 5);
      if (this.UpdateOnSizeChanged)
      {
        // i'd expect ActualWidth to be correct, but apparently not always, when it's in a grid on window open and column width or whatever hasn't been fully calculated yet
        Double actualWidth = Math.Round(this.ActualWidth, 5);
        // Example: with ActualWidth 200, a parent 150 wide and margins of 5 and 5, the cap gives
        // min(200, 140) = 140.
        if (this.Parent is FrameworkElement fe && fe.ActualWidth > 0)
          actualWidth = Math.Min(actualWidth, Math.Round(fe.ActualWidth - this.Margin.Left - this.Margin.Right, 5));
        this.SetValue(IsTextOverflowingKey, rawSize > actualWidth);
      }
      else
        this.SetValue(IsTextOverflowingKey, rawSize > actualSizeTrimmed);
      // With TextTrimming None nothing is cut, so IsTextTrimmed stays false even when
      // IsTextOverflowing is true.
      if (this.TextTrimming == TextTrimming.None)
        this.SetValue(IsTextTrimmedKey, false);
      else
        this.SetValue(IsTextTrimmedKey, rawSize > actualSizeTrimmed);
    }

    /// <summary>
    /// Recurses into Span, which covers Bold, Italic and Hyperlink, and writes a newline for each
    /// LineBreak; other inline kinds, such as InlineUIContainer, add nothing.
    /// </summary>
    public static String GetInlineText(InlineCollection inlines)
    {
      StringBuilder sb = new StringBuilder();
      foreach (Inline inline in inlines)
      {
        if (inline is LineBreak)
          sb.AppendLine();
        else if (inline is Run)
          sb.Append((inline as Run).Text);
        else if (inline is Span)
          sb.Append(GetInlineText((inline as Span).Inlines));
      }
      return sb.ToString();
    }

    private void _setupSizeChanged()
    {
      if (this.UpdateOnSizeChanged)
      {
        if (!this._sizeChangedSetupDone)
        {
          this._sizeChangedSetupDone = true;
          this.SizeChanged += new SizeChangedEventHandler(EnhancedTextBlockOrParent_SizeChanged);
        }
        if (!this._parentSizeChangedSetupDone)
        {
          // sometimes actual width on the textblock comes back as 0, and clearly if the parent changes size, need to do this as well
          this._parentSizeChangedSetupDone = true;
          // The parent is read only once; if it is not a FrameworkElement the flag is still set,
          // so no later attempt is made.
          if (this.Parent is FrameworkElement parent)
            parent.SizeChanged += new SizeChangedEventHandler(EnhancedTextBlockOrParent_SizeChanged);
        }
      }
    }
    #endregion
  }
}
