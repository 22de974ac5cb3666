/*
 * Drives modal dialogs from a WinForms timer that checks Application.OpenForms every 200 ms and
 * answers the first visible modal form it finds. It reads private fields of the framework's dialog
 * forms by reflection. The timer ticks on the UI thread, so it still fires while a test's call
 * waits inside a modal loop. Tests fill Files and Forms before the call that opens the dialogs,
 * then assert on Messages afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace FenmeTia.Tests
{
    /// <summary>
    /// Answers the modal windows a test's call opens: message boxes are recorded and confirmed
    /// with their first button, file and folder dialogs get the next queued path (or are cancelled), and any
    /// other modal form is handed to the next queued action.
    /// </summary>
    public sealed class ModalAnswers : IDisposable
    {
        /// <summary>
        /// Flags for the private instance members of the framework dialog classes.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly Timer _timer = new Timer { Interval = 200 };
        public readonly Queue<string> Files = new Queue<string>();
        public readonly Queue<Action<Form>> Forms = new Queue<Action<Form>>();
        public readonly List<string> Messages = new List<string>();

        public ModalAnswers()
        {
            _timer.Tick += (s, e) => Answer();
            _timer.Start();
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Visible || !form.Modal)
                    continue;
                // The timer is stopped while a form is answered. A click or form action can run
                // nested message loops, and a tick raised there would answer the same form again.
                // The timer restarts afterwards.
                _timer.Stop();
                var type = form.GetType();
                if (type.Name == "MessageBoxForm")
                {
                    Messages.Add((string)type.GetField("msgbox_text", Hidden).GetValue(form));
                    ((Button[])type.GetField("buttons", Hidden).GetValue(form))[0].PerformClick();
                }
                else if (type.Name == "DialogForm" && type.GetField("owner", Hidden).GetValue(form) is FolderBrowserDialog folder)
                {
                    // An empty queue cancels the folder dialog by closing its form.
                    if (Files.Count == 0)
                        form.Close();
                    else
                    {
                        // Sets the path and then clicks the dialog's own OK button, so the dialog
                        // returns as if a user had chosen that folder.
                        folder.SelectedPath = Files.Dequeue();
                        ((Button)typeof(FolderBrowserDialog).GetField("okButton", Hidden).GetValue(folder)).PerformClick();
                    }
                }
                else if (type.Name == "DialogForm" && type.GetField("owner", Hidden).GetValue(form) is FileDialog dialog)
                {
                    if (Files.Count == 0)
                        form.Close();
                    else
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(dialog)).Text = Files.Dequeue();
                        // After the file-name box text is set, calls the dialog's Open/Save button
                        // handler directly, so the name is taken as if typed and confirmed.
                        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Hidden).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    }
                }
                else if (Forms.Count > 0)
                    Forms.Dequeue()(form);
                _timer.Start();
                // Only one form is answered per tick.
                return;
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
