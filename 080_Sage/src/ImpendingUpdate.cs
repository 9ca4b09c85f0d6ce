/*
 * Shows a countdown window before a scheduled update and, when time runs out, runs a timeout
 * action and closes itself. Show sets the UTC expiration and message, then the designer-enabled
 * timer ticks, retitling the window with the minutes and seconds left and bringing it forward once
 * each below three, two and one minute. Closing by the user is cancelled until RealQuit is set, so
 * the window only hides or minimizes, while closes caused by the system or owner pass through.
 * Shown and each warning share ShowIfOnlyInstance to restore and focus the window.
 */
using Sage.Diagnostics;
using Sage.Settings;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage
{
  public partial class ImpendingUpdate : Form
  {
    public static ImpendingUpdate Show(Form parent, int minutes = 15, Action timeoutAction = null)
    {
      ImpendingUpdate f = new ImpendingUpdate();

      if(timeoutAction != null)
      {
        f.TimeoutAction = timeoutAction;
      }

      // Stored in UTC so TimeRemaining compares like with like; the message converts it to local
      // time only for display.
      f.Expiration = DateTime.UtcNow.AddMinutes(minutes);
      f.Message_RichTextBox.Text = string.Format(@"
A scheduled product update will begin at {0:t}.

At that time, this program will be closed automatically.

Save your work now.", f.Expiration.ToLocalTime()).Trim();

      ((Form)f).Show(parent);

      return f;
    }

    public DateTime Expiration { get; private set; } = DateTime.UtcNow;
    /// <summary>
    /// Default action logs the user off through shutdown.exe unless the shared DontLogoff setting
    /// exists, in which case it only writes the command to the diagnostic log. Passing null to Show
    /// keeps this default.
    /// </summary>
    public Action TimeoutAction = () =>
    {
      if(!Settings.Shared.IsSet("DontLogoff"))
      {
        Process.Start("shutdown.exe", "-l");
      }
      else
      {
        Log.Diagnostic("shutdown.exe -l");
      }
    };

    private bool ThreeMinuteWarning;
    private bool TwoMinuteWarning;
    private bool OneMinuteWarning;

    private ImpendingUpdate()
    {
      InitializeComponent();

      this.Visible = false;
      ShowInTaskbar = false;
    }

    public TimeSpan TimeRemaining
    {
      get
      {
        return Expiration - DateTime.UtcNow;
      }
    }

    public bool RealQuit { get; private set; }

    private void Countdown_Timer_Tick(object sender, EventArgs e)
    {
      TimeSpan remaining = TimeRemaining;

      // With 125 seconds left the title reads "Update in 2:05"; once time has passed the title is
      // left as it was.
      if(remaining.TotalMilliseconds > 0)
      {
        string delta = string.Format("Sage 100 Contractor - Update in {0}:{1:00}", remaining.Minutes, remaining.Seconds);

        // Avoid flicker.
        if(this.Text != delta)
        {
          this.Text = delta;
        }
      }

      // The chain handles one case per tick, so if several thresholds are already crossed (say
      // minutes is 0), the flags are set on successive ticks before the timeout branch can run.
      if(remaining.TotalMinutes < 3 && !ThreeMinuteWarning)
      {
        ThreeMinuteWarning = true;
        ShowIfOnlyInstance();
      }
      else if(remaining.TotalMinutes < 2 && !TwoMinuteWarning)
      {
        TwoMinuteWarning = true;
        ShowIfOnlyInstance();
      }
      else if(remaining.TotalMinutes < 1 && !OneMinuteWarning)
      {
        OneMinuteWarning = true;
        ShowIfOnlyInstance();
      }
      else if(remaining.TotalMilliseconds < 0)
      {
        TimeoutAction?.Invoke();

        RealQuit = true;
        Close();
      }
    }

    private void ImpendingUpdate_FormClosing(object sender, FormClosingEventArgs e)
    {
      // If the app is terminating, don't cancel.
      if
      (
        e.CloseReason == CloseReason.ApplicationExitCall ||
        e.CloseReason == CloseReason.MdiFormClosing ||
        e.CloseReason == CloseReason.TaskManagerClosing ||
        e.CloseReason == CloseReason.WindowsShutDown ||
        e.CloseReason == CloseReason.FormOwnerClosing
      )
      {
        RealQuit = true;
      }

      // User closes, including the OK button, are cancelled here.
      e.Cancel = !RealQuit;

      if(e.Cancel)
      {
        // With more than one minute left the window hides; otherwise it is only minimized.
        if(TimeRemaining.TotalMinutes > 1)
        {
          Hide();
        }
        else
        {
          WindowState = FormWindowState.Minimized;
        }
      }
    }

    private void OK_Button_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void ImpendingUpdate_Shown(object sender, EventArgs e)
    {
      ShowIfOnlyInstance();
    }

    [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
    private static extern int SetForegroundWindow(IntPtr hWnd);
    private void ShowIfOnlyInstance()
    {
      ShowInTaskbar = true;
      Visible = true;
      WindowState = FormWindowState.Normal;
      this.BringToFront();
      Select();
      Activate();

      // Win32 call asking the system to move this window to the foreground, beyond the in-process
      // Activate.
      SetForegroundWindow(Handle);
    }
  }
}
