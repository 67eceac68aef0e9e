// Stand-in for the maker's GenericGUI library: message boxes and the wait window.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GenericGUI
{
    public interface ILongTask
    {
        void DoTask(object obj);
    }

    public class ShowerWaitDialog
    {
        internal Form Owner { get; set; }

        public virtual void PopupMessageBox(string text)
        {
            MessageBox.Show(Owner, text);
        }

        public virtual void PopupErrorMessageBox(Exception e)
        {
            MessageBox.Show(Owner, e.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public virtual void ShowWaitDialog(ILongTask task, object obj, string text)
        {
            Exception taskException = null;
            using (Form waitDialog = new Form())
            {
                waitDialog.Text = text;
                waitDialog.ControlBox = false;
                waitDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                waitDialog.StartPosition = FormStartPosition.CenterParent;
                waitDialog.ClientSize = new Size(300, 60);
                waitDialog.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                waitDialog.Shown += delegate
                {
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        try
                        {
                            task.DoTask(obj);
                        }
                        catch (Exception e)
                        {
                            taskException = e;
                        }
                        waitDialog.BeginInvoke(new MethodInvoker(waitDialog.Close));
                    });
                };
                waitDialog.ShowDialog(Owner);
            }
            if (taskException != null)
            {
                throw taskException;
            }
        }
    }

    public static class Shower
    {
        public static void PopupErrorMessageBox(string text, Exception e)
        {
            MessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
