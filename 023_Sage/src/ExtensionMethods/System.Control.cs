namespace Sage.ExtensionMethods
{
    using System;
    using System.Security.Principal;
    using System.Threading;
    using System.Threading.Tasks;

    using System.Windows.Forms;

    using Diagnostics;

    /// <summary>
    /// Contains locking helpers and Windows Forms control extension methods.
    /// </summary>
    public static class System_Control
    {
        /// <summary>
        /// Acquire a lock and return true if successful.  Assumes an unlocked sentry value of 0.
        /// <![CDATA[
        /// if (processLock.WaitOne(0))//// Using boolean
        /// if (locked.Lock())//// Using sentinel int
        /// ]]>
        /// </summary>
        /// <param name="sentry">The sentry.</param>
        /// <returns>True if it acquired the lock; otherwise, false.</returns>
        public static bool Lock(this ref int sentry)
        {
            // The sentry is set to 1 only if it was 0, as one atomic step, so only one caller gets
            // true until Unlock is called.
            return Interlocked.CompareExchange(ref sentry, 1, 0) == 0;
        }

        /// <summary>
        /// Release a lock by resetting the sentry to 0.
        /// </summary>
        /// <param name="sentry">The sentry.</param>
        public static void Unlock(this ref int sentry)
        {
            // The reset is unconditional, so any caller can release the lock, including one that
            // never acquired it.
            Interlocked.Exchange(ref sentry, 0);
        }

        /// <summary>
        /// Uses the wait.
        /// </summary>
        /// <param name="parentControl">The parent control.</param>
        /// <param name="function">The function.</param>
        public async static Task UseWaitCursor(this Control parentControl, Func<Task> function)
        {
            // The original cursor is saved for restoring afterwards. It is null when there is no
            // control.
            var originalCursor = parentControl?.Cursor;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Without a control, the wait cursor is applied to the whole application.
                if (parentControl == null)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;
                }
                else
                {
                    parentControl.Cursor = Cursors.WaitCursor;
                }

                await function();
            }
            finally
            {
                // The finally block restores the cursor even when the function throws or is
                // cancelled.
                if (parentControl == null)
                {
                    System.Windows.Forms.Application.UseWaitCursor = false;
                }
                else
                {
                    parentControl.Cursor = originalCursor;
                }

                // When there is no control, originalCursor is null here.
                Cursor.Current = originalCursor;
            }
        }

        /// <summary>
        /// Uses the wait.
        /// </summary>
        /// <param name="function">The function.</param>
        public async static Task UseWaitCursor(Func<Task> function)
        {
            await UseWaitCursor(null, function);
        }

        /// <summary>
        /// Uses the wait cursor.
        /// </summary>
        /// <param name="form">The form.</param>
        public static void UseWaitCursor(this Form form)
        {
            form.UseWaitCursor = true;
            form.Cursor = Cursors.WaitCursor;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Uses the default cursor.
        /// </summary>
        /// <param name="form">The form.</param>
        public static void UseDefaultCursor(this Form form)
        {
            Cursor.Current = Cursors.Default;
            form.Cursor = Cursors.Default;
            form.UseWaitCursor = false;
        }

        /// <summary>
        /// Uses the wait cursor.
        /// </summary>
        /// <param name="control">The control object.</param>
        public static void UseWaitCursor(this Control control)
        {
            control.UseWaitCursor = true;
            control.Cursor = Cursors.WaitCursor;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Uses the default cursor.
        /// </summary>
        /// <param name="control">The control object.</param>
        public static void UseDefaultCursor(this Control control)
        {
            Cursor.Current = Cursors.Default;
            control.Cursor = Cursors.Default;
            control.UseWaitCursor = false;
        }

        /// <summary>
        /// Executes an action with a wait cursor.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="action">The action.</param>
        public static void WithWaitCursor(this Form form, Action action)
        {
            try
            {
                // The call is inside try, so the finally block resets the cursor even if setting
                // it throws.
                UseWaitCursor(form);
                action();
            }
            finally
            {
                form.UseDefaultCursor();
            }
        }
        /// <summary>
        /// Executes an action with a wait cursor.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="action">The action.</param>
        public static void WithWaitCursor(this Control control, Action action)
        {
            try
            {
                UseWaitCursor(control);
                action();
            }
            finally
            {
                control.UseDefaultCursor();
            }
        }
        /// <summary>
        /// Executes an action with a wait cursor.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="form">The form.</param>
        /// <param name="func">The function.</param>
        /// <returns>The result of the function.</returns>
        public static T WithWaitCursor<T>(this Form form, Func<T> func)
        {
            try
            {
                UseWaitCursor(form);
                // The result is returned only after the finally block has reset the cursor.
                return func();
            }
            finally
            {
                form.UseDefaultCursor();
            }
        }
        /// <summary>
        /// Sets the control Text property, safely handling invoke and delegation.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="text">The text to set.</param>
        public static void SetText(this Control control, string text)
        {
            // Calls from other threads are marshalled to the control's thread. Invoke blocks until
            // the text has been set.
            if (control.InvokeRequired)
            {
                Action action = () => SetText(control, text);
                control.Invoke(action);
            }
            else
            {
                control.Text = text;
            }
        }
    }
}
