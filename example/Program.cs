// Example host: does the host program's part. It creates the control, sets its init string,
// points it at the configuration files and the stand-in device, initialises it once the window
// is shown, locks and unlocks it, and releases it when the window closes.
// Usage: ExampleHost.exe [init string] [device file]
using System;
using System.IO;
using System.Windows.Forms;
using CWGenericSDKModule;
using ZenbeFen.SDKModule.FF912Control;

namespace ExampleHost
{
    internal static class Program
    {
        private const string DefaultInitString =
            "Access=Online;Configuration=FF912Config.xml;ConfigurationSchema=FF912Config.xsd;LogVisible=False";

        [STAThread]
        private static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            GenericFF912Control control = new GenericFF912Control();
            control.InitString = (args.Length > 0) ? args[0] : DefaultInitString;
            control.SDKDDInformation.DataPath = folder;
            control.ComponentManager.Device = Device.Load((args.Length > 1) ? args[1] : Path.Combine(folder, "device.txt"));
            control.Dock = DockStyle.Fill;

            CheckBox locked = new CheckBox();
            locked.Text = "Locked";
            locked.Dock = DockStyle.Top;
            locked.CheckedChanged += delegate
            {
                if (locked.Checked)
                {
                    control.Lock();
                }
                else
                {
                    control.Unlock();
                }
            };

            Form form = new Form();
            form.Text = "FF912 example host";
            form.ClientSize = new System.Drawing.Size(800, 640);
            form.Controls.Add(control);
            form.Controls.Add(locked);
            form.Shown += delegate { control.Initialize(); };
            form.FormClosed += delegate { control.Release(); };
            Application.Run(form);
        }
    }
}
