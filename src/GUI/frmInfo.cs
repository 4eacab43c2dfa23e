/*
 * A plain log form: WriteLine formats its arguments with string.Format and appends them as one
 * line to a read-only multiline box, and the Clear button empties that box before it notifies any
 * OnClear handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// Log window of FF912Main: one line per logged call; Clear empties it and raises OnClear.
    /// </summary>
    internal sealed class frmInfo : Form
    {
        public event EventHandler OnClear;

        private TextBox textBoxLog;
        private Button buttonClear;

        public frmInfo()
        {
            InitializeComponent();
        }

        public void WriteLine(string format, params object[] args)
        {
            // A literal brace in the format must be doubled, or string.Format throws a
            // FormatException.
            textBoxLog.AppendText(string.Format(format, args) + Environment.NewLine);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxLog.Clear();
            if (OnClear != null)
            {
                OnClear(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxLog
            // 
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // buttonClear
            // 
            this.buttonClear.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // frmInfo
            // 
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.buttonClear);
            this.Name = "frmInfo";
            this.Text = "FF912 log";
            this.ResumeLayout(false);
        }
    }
}
