/*
 * Relays a child process's standard output to a window. Read starts a background thread that reads
 * lines until the process exits and passes each one to the callback on the form's UI thread. It
 * then passes whatever output remains, followed by Info.ExitCookie. The process must have
 * redirected standard output before Read is called.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace Syncfusion.Install.Utils
{
    public delegate void OutputNotificationDelegate(string text);

    public class OutputReader
    {
        Process process;
        Thread thread;
        Form form;

        OutputNotificationDelegate notificationDelegate;

        public OutputReader(Form form)
        {
            this.form = form;
        }

        /// <summary>
        /// True only between Read starting the thread and the thread finishing.
        /// </summary>
        public bool IsThreadRunning()
        {
            return thread != null && thread.IsAlive;
        }

        public void Read (Process process, OutputNotificationDelegate notificationDelegate)
        {
            this.process = process;
            this.notificationDelegate = notificationDelegate;
            // Each Read call replaces the stored process, delegate and thread, so a later call
            // stops the earlier thread from being tracked.
            thread = new Thread(new ThreadStart(ThreadFunction));
            thread.Start();

        }

        void ThreadFunction ()
        {
            try
            {
                string text = string.Empty;
                StreamReader reader = process.StandardOutput;

                while (!process.HasExited) 
                {
                    // ReadLine returns null at end of stream, which ends the loop.
                    text = reader.ReadLine();
                    if (text == null)
                        break;
                    if (notificationDelegate != null)
                    {
                        // Invoke blocks this thread until the UI thread has run the callback, so
                        // lines are delivered in order.
                        form.Invoke(notificationDelegate, new object[] {text});
                    }
                }

                // Picks up output still buffered when the process exited. This can be an empty
                // string, which is still passed to the callback.
                text = reader.ReadToEnd();
                if (notificationDelegate != null)
                {
                    form.Invoke(notificationDelegate, new object[] {text});
                }

                if (notificationDelegate != null)
                {
                    form.Invoke(notificationDelegate, new object[] {Info.ExitCookie});
                }
            }
            catch 
            {
            }
        }
    }

}
