/*
 * Runs the control inside TestHost and checks its reaction to the device's write lock, to the
 * host's Lock, Unlock, Release and Initialize calls and to the log window, and calls the COM
 * unregister function by reflection against a real registry key. Changes made with Device.Set
 * reach the control only after Pump, because ComponentManager queues each delivery with
 * BeginInvoke on the control.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;
using Microsoft.Win32;
using Xunit;
using ZenbeFen.SDKModule.FF912Control;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace FF912Control.Tests
{
    /// <summary>
    /// Locks, release, log window and COM registration (jobs 11-15).
    /// </summary>
    public class HostTests
    {
        private static readonly string WriteLock = DDNames.S_BlockPrefix + "WRITE_LOCK";

        [Fact]
        public void HardwareWriteLock_LocksAndUnlocksPagesAndButtons()
        {
            // WRITE_LOCK 2 locks the device: every tab page and Apply start disabled.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null, WriteLock + "=2"))
            {
                TabControl tabs = TestHost.Field<TabControl>(host.Main, "tabControl");
                Assert.All(tabs.TabPages.Cast<TabPage>(), page => Assert.False(page.Enabled));
                Assert.False(host.Main.ButtonApply.Enabled);

                host.Device.Set(WriteLock, "1");
                // Pump delivers the queued update, after which 1 unlocks the pages; Cancel stays
                // disabled because nothing was edited.
                TestHost.Pump();
                Assert.All(tabs.TabPages.Cast<TabPage>(), page => Assert.True(page.Enabled));
                Assert.False(host.Main.ButtonCancel.Enabled);
            }
        }

        [Fact]
        public void HostLock_DisablesAndEnablesTheView()
        {
            using (TestHost host = new TestHost())
            {
                // Lock and Unlock act at once, without Pump.
                host.Control.Lock();
                Assert.False(host.Main.Enabled);
                host.Control.Unlock();
                Assert.True(host.Main.Enabled);
            }
        }

        [Fact]
        public void HostRelease_UnregistersEveryObserver()
        {
            using (TestHost host = new TestHost())
            {
                host.Control.Release();
                // Release removes every observer from the ComponentManager.
                Assert.Equal(0, host.Control.ComponentManager.Count);

                // A late label update is dropped, and the control can be initialised again.
                host.Control.OnUpdate(0, enumLabelModuleObserverType.Label, "Late");
                host.Control.Initialize();
                // 94 is the number of observers a fresh Initialize registers.
                Assert.Equal(94, host.Control.ComponentManager.Count);
            }
        }

        [Fact]
        public void LogWindow_ListsDeviceUpdatesAndClears()
        {
            // LogVisible=True shows the log window from the start.
            using (TestHost host = new TestHost(TestHost.ValidInitString + ";LogVisible=True"))
            {
                frmInfo log = TestHost.Field<frmInfo>(host.Main, "_frmInfo");
                TextBox text = TestHost.Field<TextBox>(log, "textBoxLog");
                // The counter is a static field read by reflection, so it is shared by every
                // FF912Main in the process.
                FieldInfo count = typeof(FF912Main).GetField("s_CountOfCallsBitChangedInDevice", BindingFlags.NonPublic | BindingFlags.Static);
                Assert.True(log.Visible);
                Assert.Contains("BitChangedInDevice Configuration, row 31, cell 0, checkbox 0 True", text.Text);
                Assert.Contains("PriorityChangedInDevice: Failure 12", text.Text);
                Assert.NotEqual(0, count.GetValue(null));

                // Clear empties the text and, through OnClear, sets the static counter back to 0.
                TestHost.Field<Button>(log, "buttonClear").PerformClick();
                Assert.Equal("", text.Text);
                Assert.Equal(0, count.GetValue(null));
                // The log form is not covered by the using block, so it is disposed here.
                log.Dispose();
            }
        }

        [Fact]
        public void ComUnregisterFunction_RemovesTheClassKey()
        {
            MethodInfo unregister = typeof(GenericFF912Control).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.IsDefined(typeof(ComUnregisterFunctionAttribute), false));
            string key = @"CLSID\" + typeof(GenericFF912Control).GUID.ToString("B");
            // Creates HKEY_CLASSES_ROOT\CLSID\{guid}\Control so the unregister function has a key
            // to delete; the test needs write access there.
            Registry.ClassesRoot.CreateSubKey(key).CreateSubKey("Control").Close();

            unregister.Invoke(null, new object[] { typeof(GenericFF912Control) });
            // The whole class key is gone, not only its Control subkey.
            Assert.Null(Registry.ClassesRoot.OpenSubKey(key));
            // Exactly one non-public static method carries ComRegisterFunction.
            Assert.Single(typeof(GenericFF912Control).GetMethods(BindingFlags.Static | BindingFlags.NonPublic),
                m => m.IsDefined(typeof(ComRegisterFunctionAttribute), false));
        }
    }
}
