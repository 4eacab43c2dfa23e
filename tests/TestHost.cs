/*
 * Builds a form, a GenericFF912Control and a Device loaded from device.txt, then redirects Console
 * output into two StringWriters. It applies any device overrides, sets the init string, data path
 * and device, and shows the form before Initialize. Pump then lets queued updates arrive. Dispose
 * closes the form and restores the console. Console redirection is process-wide, so test
 * parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CWGenericSDKModule;
using Xunit;
using ZenbeFen.SDKModule.FF912Control;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FF912Control.Tests
{
    /// <summary>
    /// Starts GenericFF912Control in a form as the example host does, on the stand-in device
    /// (stubs/device.txt), and captures what the device prints and the host's error messages.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        public const string ValidInitString =
            "Access=Online;Configuration=FF912Config.xml;ConfigurationSchema=FF912Config.xsd";
        /// <summary>
        /// This is where device.txt, FF912Config.xml and FF912Config.xsd are expected.
        /// </summary>
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public readonly Form Form = new Form();
        public readonly GenericFF912Control Control = new GenericFF912Control();
        /// <summary>
        /// Field initializers run before the constructor body, so deviceValues overrides are
        /// applied on top of the loaded file.
        /// </summary>
        public readonly Device Device = Device.Load(Path.Combine(Folder, "device.txt"));
        public readonly StringWriter Out = new StringWriter();
        public readonly StringWriter Error = new StringWriter();
        /// <summary>
        /// The original writers are captured before SetOut so that Dispose can put them back.
        /// </summary>
        private readonly TextWriter _ConsoleOut = Console.Out;
        private readonly TextWriter _ConsoleError = Console.Error;

        /// <param name="deviceValues">key=value lines that replace the device file's values</param>
        public TestHost(string initString = ValidInitString, string dataPath = null, params string[] deviceValues)
        {
            Console.SetOut(Out);
            Console.SetError(Error);
            foreach (string line in deviceValues)
            {
                // The line is split at the first '=', so a value may itself contain '='. A line
                // without '=' gives -1, and Substring then throws.
                int split = line.IndexOf('=');
                Device.Set(line.Substring(0, split), line.Substring(split + 1));
            }
            Control.InitString = initString;
            // A null dataPath falls back to the binaries' folder. StartTests passes a temporary
            // folder here.
            Control.SDKDDInformation.DataPath = dataPath ?? Folder;
            // The device and the init string must be in place before Initialize reads them.
            Control.ComponentManager.Device = Device;
            Control.Dock = DockStyle.Fill;
            Form.ClientSize = new System.Drawing.Size(800, 640);
            Form.Controls.Add(Control);
            // Showing the form creates the window handles before Initialize runs.
            Form.Show();
            Control.Initialize();
            Pump();
        }

        public FF912Main Main
        {
            // After Initialize, the first child control is expected to be the FF912Main. Anything
            // else throws InvalidCastException.
            get { return (FF912Main)Control.Controls[0]; }
        }

        /// <summary>
        /// Lets the device's queued updates arrive.
        /// </summary>
        public static void Pump()
        {
            // The message queue is drained a fixed five times. Updates that need more rounds are
            // not waited for.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Looks up a non-public instance field declared on the owner's runtime type. A wrong
            // name gives a null FieldInfo, so GetValue throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The configuration row of a bit (1-31).
        /// </summary>
        public SingleRow Row(int bit)
        {
            // The array is indexed by the bit itself.
            return Field<SingleRow[]>(Main, "_RowsForBits")[bit];
        }

        public SingleCell Cell(int bit, AlarmCategory category)
        {
            return Row(bit).GetCellByCategory(category);
        }

        /// <summary>
        /// The status row of a bit (1-31).
        /// </summary>
        public SingleRow StatusRow(int bit)
        {
            // Bit 20 maps to index 4 of the standard array, while bit 5 stays at index 5 of the
            // configurable array.
            return (bit < 16) ? Field<SingleRow[]>(Main, "_ConfigurableAreaStatusRows")[bit]
                              : Field<SingleRow[]>(Main, "_StandardAreaStatusRows")[bit - 16];
        }

        public static bool IsChecked(SingleCell cell, string checkBox)
        {
            // The checkbox is found by its private field name, such as "_CheckBoxActive".
            return Field<CheckBox>(cell, checkBox).Checked;
        }

        public void Dispose()
        {
            // Disposing the form also disposes the control it contains. The console is restored
            // afterwards, so later tests write to the real streams again.
            Form.Dispose();
            Console.SetOut(_ConsoleOut);
            Console.SetError(_ConsoleError);
        }
    }
}
