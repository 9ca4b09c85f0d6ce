/*
 * Runs the SolviVan sign-in for the current Windows user and keeps its result in a per-user
 * encrypted file. Login is the entry point: it checks a one-time override setting, then uses a
 * named global mutex so only one login runs per user at a time, and calls LoginInternal only when
 * Expired reports the stored record as stale. LoginInternal copies the shim executable into the
 * user's profile, checks its signature, runs it, and reads email, token and expiration from its
 * output. The stored record is read by GetUsersSolviVanInfo and written by SaveUsersSolviVanInfo,
 * and every other getter or setter goes through those two.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using static Sage.ExtensionMethods.System_String;
using Sage.Environment;
using Sage.ExtensionMethods.System_Diagnostics_Process;
using Sage.Diagnostics;
using Sage.ExtensionMethods.System_Windows_Forms_Control;
using Microsoft.VisualBasic.FileIO;

namespace Sage
{
  public static class SolviVan
  {
    [DllImport("User32.dll")]
    public static extern Int32 SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
    private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

    /// <summary>
    /// True when the UseSolviVan setting is set or Machine.IsSageCloud reports true; Login itself
    /// does not check this.
    /// </summary>
    public static bool IsSolviVan()
    {
      return Settings.Shared.IsSet("UseSolviVan") || Machine.IsSageCloud();
    }

    public static bool IsSolviVanRequired()
    {
      return Settings.Shared.IsSet("RequireSolviVan");
    }

    /// <summary>
    /// Returns true when the override applies, when the stored record has not expired, or when
    /// LoginInternal succeeds. It returns false when the mutex is not acquired or an exception is
    /// logged.
    /// </summary>
    public static bool Login(Form form, string caption)
    {
      if (Override())
      {
        return true;
      }

      var result = false;

      BringSolviVanWindowToFront();

      // The name joins the domain and user name under the Global prefix, so logins by the same
      // account are serialized across sessions while different accounts do not block each other.
      var mutexName = "Global\\SolviVanShim-" + System.Environment.UserDomainName + "-" + System.Environment.UserName;
      using (var mutex = new System.Threading.Mutex(false, mutexName))
      {
        var acquired = false;
        try
        {
          if ((acquired = Sage.Threading.Mutex.Acquire(mutex)))
          {
            try
            {
              if (Expired())
              {
                try
                {
                  // While the shim runs, the wait cursor is on and top-level controls are
                  // disabled; DoEvents lets the form repaint in that state before the blocking
                  // call.
                  form.UseWaitCursor = true;
                  var disabledControls = DisableTopLevelControls(form);
                  Application.DoEvents();
                  try
                  {
                    var shadow = string.Empty;
                    // ShadowString is compiled only in DEBUG builds, so in release builds the
                    // caption is passed through unchanged.
                    ShadowString(ref shadow);
                    caption += shadow;
                    result = LoginInternal(form, caption);
                  }
                  finally
                  {
                    // The controls are restored in a finally block, so a failed login never leaves
                    // the form disabled.
                    RestoreTopLevelControls(form, disabledControls);
                  }
                }
                finally
                {
                  form.UseWaitCursor = false;
                  WindowUtilities.SetForegroundWindow(form.Handle);
                }
              }
              else
              {
                result = true;
              }
            }
            catch (Exception ex)
            {
              Log.Exception(ex);
            }
          }
        }
        finally
        {
          if (acquired)
          {
            // The mutex is released only when Acquire returned true, because releasing a mutex the
            // thread does not own throws.
            mutex.ReleaseMutex();
          }
        }
      }

      Application.DoEvents();

      return result;
    }

    public static string GetUserSolviVanEmail()
    {
      var userSolviVanEmail = string.Empty;

      if (GetUsersSolviVanInfo(out var email, out var token, out var sqlPassword, out var expiratio))
      {
        userSolviVanEmail = email;
      }

      return userSolviVanEmail;
    }

    public static string GetUserSageIDSQLPassword()
    {
      var password = string.Empty;

      if (GetUsersSolviVanInfo(out var email, out var token, out var sqlPassword, out var expiratio))
      {
        password = sqlPassword;
      }

      return password;
    }

    public static DateTime GetUserSolviVanExpiration()
    {
      var expr = DateTime.MinValue;

      if (GetUsersSolviVanInfo(out var email, out var token, out var sqlPassword, out var expiration))
      {
        expr = expiration;
      }

      return expr;
    }

    /// <summary>
    /// Does nothing when no readable record exists. Otherwise it rewrites the same email and token
    /// with the new expiration stored as its ToBinary value, the form GetUsersSolviVanInfo parses
    /// back.
    /// </summary>
    public static void SetUserSolviVanExpiration(DateTime updatedExpirationDate)
    {
      if (GetUsersSolviVanInfo(out var email, out var token, out var sqlPassword, out var expiration))
      {
        SaveUsersSolviVanInfo(email, token, updatedExpirationDate.ToBinary().ToString());
      }
    }

    /// <summary>
    /// Returns true only when the file exists and decrypts into at least three parts separated by
    /// U+00A6, with a third part that parses as a long. On failure email and password stay empty,
    /// expiration stays MinValue and token is a fresh GUID. If only the parse fails, email and
    /// token may already hold the file's values.
    /// </summary>
    public static bool GetUsersSolviVanInfo(out string email, out string token, out string sqlPassword, out DateTime expiration)
    {
      email = string.Empty;
      token = Guid.NewGuid().ToString();
      sqlPassword = string.Empty;
      expiration = DateTime.MinValue;

      try
      {
        var filename = StoredSolviVanInfoFilename();

        if (File.Exists(filename))
        {
          var tempEmail = "";
          var tempToken = "";
          var tempExp = "";

          Sage.IO.File.WithObscureFile(filename, () =>
          {
            var encrypted = File.ReadAllText(filename);
            var userSageData = encrypted.DecryptPerUser().Split('\xA6'); // “Sage data delineator”, Unicode character U+00A6

            tempEmail = userSageData[0];
            tempToken = userSageData[1];
            tempExp = userSageData[2];
          });

          email = tempEmail;
          token = tempToken;
          expiration = DateTime.FromBinary(long.Parse(tempExp));
          // The SQL password is derived from the token alone: the token is encrypted with its own
          // SHA-256 hash as both arguments, Base64-encoded and cut to 20 characters. The same
          // token always gives the same password, and Substring throws if the Base64 text is
          // shorter than 20 characters.
          sqlPassword = token.Encrypt(token.Hash_SHA256(), token.Hash_SHA256()).Base64().Substring(0, 20);
          return true;
        }
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }

      return false;
    }

    public static string GetBootStrapPassword(string login)
    {
      // Undesired people not welcome. The elect know how to find the password.

      // It was the case the “login” argument could be a company. These days it is expected to be the user’s SolviVan email address.

      login = login.ToLowerInvariant();
      // Lowercasing first makes the result case-insensitive for the login. It uses the same
      // derivation as the SQL password, with SHA-512 and the first 20 Base64 characters.
      return login.Encrypt(login.Hash_SHA512(), login.Hash_SHA512()).Base64().Substring(0, 20);
    }

    private static void BringSolviVanWindowToFront()
    {
      try
      {
        // Bring authentication message to focus.
        var windowCaptions = new string[]
        {
          "Authenticating...",
          "Sage 100 Contractor - Log into SolviVan",
          "Sage 100 Contractor - Log into SolviVan (Shadow)",
        };

        // Only the first caption that matches an open window is brought forward; the loop stops
        // after the first match.
        foreach (var windowCaption in windowCaptions)
        {
          var handle = FindWindowByCaption(IntPtr.Zero, windowCaption);
          if (handle != IntPtr.Zero)
          {
            SetForegroundWindow(handle);
            break;
          }
        }
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }
    }

    /// <summary>
    /// With the Conditional attribute, calls to this method exist only in DEBUG builds. There the
    /// suffix is added unless the UseProductionSolviVan setting is set.
    /// </summary>
    [Conditional("DEBUG")]
    static void ShadowString(ref string shadow)
    {
      // Use the non-shadow capabilities for shared Dev use.
      if (Settings.Shared.IsSet("UseProductionSolviVan"))
        return;

      shadow = " (Shadow)";
    }

    // Allow for console log-ins
    private static bool Override()
    {
      // Some features of the console are not interactive. It is not a problem, so
      // accommodate hooks into those capabilities without SolviVan intervening.
      // The default intervention is time limited. Then every so often SolviVan will seek
      // to confirm a legitimate prompt login with current code.

      var expirationOverride = false;

      var s = Settings.Shared.GetSetting("NoSolviVanForOneDay");
      if (!string.IsNullOrEmpty(s))
      {
        const ulong needCodeDivisor = 9UL;

        var expirationNow = DateTime.Now; // Let client machine dictate time here.

        // The value must parse as an unsigned 64-bit number of at least nine digits.
        if (UInt64.TryParse(s, out var eight) &&
            eight >= 100_000_000UL &&
            eight <= UInt64.MaxValue)
        {
          // The value must begin with the local month, day and hour as two digits each, so it only
          // matches during that clock hour.
          var force = string.Format("{0:00}{1:00}{2:00}", expirationNow.Month, expirationNow.Day, expirationNow.Hour);
          if (s.StartsWith(force))
          {
            // The whole number must also be divisible by 9.
            expirationOverride = ((eight % needCodeDivisor) == 0UL);
            if (expirationOverride)
            {
              var filename = StoredSolviVanInfoFilename();
              if (File.Exists(filename))
              {
                Sage.IO.File.WithObscureFile(filename, () =>
                {
                  var fileInfo = new FileInfo(filename);
                  // Moving the record's last write time one day ahead is the only change on
                  // success. The stored expiration is left as it is.
                  fileInfo.LastWriteTimeUtc = DateTime.UtcNow.AddDays(1);
                });
              }
            }
          }
        }
      }

      Settings.Shared.ClearSetting("NoSolviVanForOneDay");

      return expirationOverride;
    }

    /// <summary>
    /// Returns each top-level control's Enabled state before disabling it, so
    /// RestoreTopLevelControls can put back controls that were already disabled. The form must not
    /// gain top-level controls between the two calls, or the dictionary lookup fails.
    /// </summary>
    private static Dictionary<Control, bool> DisableTopLevelControls(Form form)
    {
      var disabled = new Dictionary<Control, bool>();

      foreach (var topControl in form.Controls)
      {
        if (topControl is Control control)
        {
          disabled.Add(control, control.Enabled);
          control.Enabled = false;
        }
      }

      return disabled;
    }

    private static void RestoreTopLevelControls(Form form, Dictionary<Control, bool> topLevelControls)
    {
      foreach (var topControl in form.Controls)
      {
        if (topControl is Control control)
        {
          control.Enabled = topLevelControls[control];
        }
      }
    }

    /// <summary>
    /// Returns true only when the shim exits with code 0 and its output is saved. Any exception
    /// inside the directory callback is logged and gives false.
    /// </summary>
    private static bool LoginInternal(Form form, string caption)
    {
      var result = false;

      try
      {
        Sage.IO.File.WithObscureDirectory(GetUserProfileSolviVanShimDir(), () =>
        {
          string shimFile = ProfileInstallSolviVanShim();

          if (File.Exists(shimFile))
          {
            if(SignedProperly(shimFile))
            {
              // SolviVan authentication via a minimized browser process.
              // Capturing output from that process to use in authentication resulting under that process.

              // For Windows Forms controls, use the handle of the control or form that should own the dialog box to be displayed.
              // Specify 0 if the message box has no owner window.
              // And there's a different handle referenced for WPF controls.
              // IWin32Window.Handle is not the window object this method can accept.
              // So, lets use another method for detrimining the desktop space.
              var centerAt_x = form.Left + (form.Width/2);
              // The form's centre, in screen coordinates, is passed to the shim as plain numbers
              // because the shim cannot take this form's handle as an owner.
              var centerAt_y = form.Top + (form.Height/2);

              // Arguments are the quoted caption, then x and y. For example, a form at Left 100
              // and Width 800 gives x = 100 + 400 = 500.
              var arguments = string.Format("\"{0}\" {1} {2}", caption, centerAt_x, centerAt_y);

              var process = Process.Start(new ProcessStartInfo
              {
                FileName = shimFile,
                Arguments = arguments,
                RedirectStandardOutput = true,
                UseShellExecute = false,
              });

              process.WaitForExit();

              var exitCode = process.ExitCode;
              if (exitCode != 0)
              {
                Log.Error("SolviVanShim returns: " + exitCode);
              }
              else
              {
                // Authentication from authenticating web site.
                var results = process.StandardOutput.ReadToEnd().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The shim must print email, token and expiration on separate lines. Empty lines
                // are dropped, and the expiration must be a ToBinary long, or later reads fail.
                var email = results[0];
                var token = results[1];
                var expiration = results[2];

                // SolviVan info already stored for the user?
                if (GetUsersSolviVanInfo(out var storedEmail, out var storedtoken, out var sqlPassword, out var datetimeExpiration))
                {
                  // Does the returned login result stomp the stored one?
                  if (storedEmail.Equals(email, StringComparison.OrdinalIgnoreCase))
                  {
                    if (storedtoken == token)
                    {
                      result = SaveUsersSolviVanInfo(email, token, expiration);
                    }
                  }
                  else
                  {
                    // SolviVan email address already stored. Don’t save a different email address.
                    // Advise the user. Tell her what email address she must use.
                    MessageBox.Show(form, "You must log into SolviVan as “" + storedEmail + "”.", caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                  }
                }
                else
                {
                  // A first login with no readable stored record is saved without further checks.
                  result = SaveUsersSolviVanInfo(email, token, expiration);
                }
              }
            }
            else
            {
              Log.Error(shimFile + " is not signed properly.");
            }
          }
        });
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }

      return result;
    }

    // May enforce.
    [Conditional("DEBUG")]
    static void AssumedSigned(ref bool signed)
    {
      signed = true;
    }

    /// <summary>
    /// Both checks are needed: the shim must pass the Authenticode trust check, and its signing
    /// certificate's subject must equal the subject on the running executable. Any exception, such
    /// as an unsigned file, gives false.
    /// </summary>
    static bool SignedProperly(string filename)
    {
      var result = false;

      try
      {
        // Verify trust in the certificates (.cer) stored in %SystemRoot%\System32\config\systemprofile\AppData\LocalLow\Microsoft\CryptnetUrlCache\MetaData\
        if (AuthenticodeTools.IsTrusted(filename) == true)
        {
          var signerCert = X509Certificate.CreateFromSignedFile(Process.GetCurrentProcess().MainModule.FileName);
          var certToVerify = X509Certificate.CreateFromSignedFile(filename);
          if (signerCert.Subject == certToVerify.Subject)
          {
            result = true;
          }
        }
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }

      return result;
    }

    static string GetUserProfileSolviVanShimDir()
    {
      return System.Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\Documents\Sage\Sage 100 Contractor\SolviVanShim");
    }

    static string ProfileInstallSolviVanShim()
    {
      // In DEBUG builds the source is replaced with a relative build-output path, so the result
      // depends on the working directory.
      var srcDir = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\SolviVanShim");
      UseDevMachineSolviVanShimDir(ref srcDir);

      var destDir = GetUserProfileSolviVanShimDir();
      // Files are copied over existing ones on every login, so the profile copy matches the source
      // before it is checked and run.
      System.IO.Directory.CreateDirectory(destDir);

      CopyDirectory(srcDir, destDir);

      return Path.Combine(destDir, "SolviVanShim.exe");
    }

    static void CopyDirectory(string src, string dest)
    {
      Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(src, dest, overwrite: true);
    }

    // Repeat as necessary, isolated, to keep from being disturbed by deployment.

    // May enforce.
    [Conditional("DEBUG")]
    static void UseDevMachineSolviVanShimDir(ref string dir)
    {
      dir = @".\..\..\..\SolviVanShim\bin\Debug";
    }

    /// <summary>
    /// A missing or unreadable record gives MinValue, so it always counts as expired.
    /// </summary>
    static bool Expired()
    {
      bool result = false;

      var userSolviVanExpiration = GetUserSolviVanExpiration();
      var utcNow = DateTime.UtcNow;
      if (utcNow > userSolviVanExpiration)
      {
        result = true;
      }
      else
      {
        // Work to keep from expiring on development machines while I’m watching.
        if (utcNow.AddDays(1) > userSolviVanExpiration)
        {
          userSolviVanExpiration = utcNow.AddDays(1);
          SetUserSolviVanExpiration(userSolviVanExpiration);
        }

        // Doesn’t seem to work. But have some way to be sure that a log in attempt
        // is being made, to spot check problems. Sometimes things look better when being
        // watched.
        if (Settings.Shared.IsSet("ExpireSageIDinOneMinute"))
        {
          userSolviVanExpiration = utcNow.AddMinutes(1);
          SetUserSolviVanExpiration(userSolviVanExpiration);
        }
      }

      return result;
    }

    static TimeSpan GetTimeSinceLastSolviVanLogin()  // Not used.
    {
      TimeSpan result = TimeSpan.MaxValue;

      if (File.Exists(StoredSolviVanInfoFilename()))
      {
        DateTime lastWriteTimeUtc = File.GetLastWriteTimeUtc(StoredSolviVanInfoFilename());
        result = DateTime.UtcNow - lastWriteTimeUtc;
      }

      return result;
    }

    /// <summary>
    /// Errors are logged, not thrown, so callers cannot tell whether the record was removed.
    /// </summary>
    public static void DeleteUsersSolviVanInfo()
    {
      try
      {
        var filename = StoredSolviVanInfoFilename();
        Sage.IO.File.WithObscureFile(filename, () =>
        {
          File.Delete(filename);
        });
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }
    }

    static bool SaveUsersSolviVanInfo(string email, string token, string expiration)
    {
      try
      {
        var filename = StoredSolviVanInfoFilename();
        Sage.IO.File.WithObscureFile(filename, () =>
        {
          // The three fields are joined with U+00A6, the separator GetUsersSolviVanInfo splits on,
          // so an email or token containing that character would shift the fields.
          File.WriteAllText(filename, (email + '\xA6' + token + '\xA6' + expiration).EncryptPerUser());
          Sage.IO.File.Encrypt(filename);
        });

        return true;
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
      }

      return false;
    }

    /// <summary>
    /// The file name is a cleaned SHA-1 hash of a phrase holding the user name, so each user gets a
    /// fixed file whose name does not show the user name. The directory is created on every call,
    /// so callers can write at once.
    /// </summary>
    static string StoredSolviVanInfoFilename()
    {
      var user = Environment.User.GetUserName_FromSystemDotEnvironment();

      var hash = ("SolviVanInfo for “" + user + "”").Hash_SHA1();
      var beDark = hash.FileSystemClean();
      var here = Path.Combine(System.Environment.GetEnvironmentVariable("USERPROFILE"), "Documents", "Sage", "Sage 100 Contractor");
      Directory.CreateDirectory(here);
      var result = Path.Combine(here, beDark + ".txt");

      return result;
    }

    // May enforce regimen. All environments.
    [Conditional("DEBUG")]
    static void UseKnownSolviVanStoredInfoLeafname(ref string filename, ref string user)
    {
    }
  }
}
