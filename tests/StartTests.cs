/*
 * Starts the control through TestHost and checks how many observers it registers and what the
 * device's values show on the rows. A bad init string or an edited configuration file must leave
 * an error on Console.Error and register nothing. Parser is also checked on its own for the
 * messages it gives on malformed init strings.
 */
using System.IO;
using Xunit;
using ZenbeFen.SDKModule.FF912Control.Configuration;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace FF912Control.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_RegistersEveryObserverAndShowsTheDevicesValues()
        {
            using (TestHost host = new TestHost())
            {
                // 4 matrices x 5 meanings, 15 events x 2, simulation 6, write lock 1, 37 texts.
                Assert.Equal(94, host.Control.ComponentManager.Count);
                // These states come from the values in device.txt, loaded from the test binaries'
                // folder.
                Assert.True(host.Cell(31, AlarmCategory.Failure).IsEnabledChecked);
                Assert.False(host.Cell(16, AlarmCategory.Failure).IsEnabledChecked);
                // An empty error stream means the start wrote nothing to Console.Error.
                Assert.Equal("", host.Error.ToString());
            }
        }

        [Fact]
        public void StartErrors_ReachTheHostAndRegisterNothing()
        {
            // This init string has no Access attribute, so parsing fails and no observer is
            // registered.
            using (TestHost host = new TestHost("Configuration=FF912Config.xml"))
            {
                Assert.Contains("Mandatory attribute \"Access\" is missing", host.Error.ToString());
                Assert.Equal(0, host.Control.ComponentManager.Count);
            }

            // A folder with a random name holds a copy of the schema and of the configuration with
            // the DDParam15 attribute removed. The host reads both through its data path.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.Copy(Path.Combine(TestHost.Folder, "FF912Config.xsd"), Path.Combine(folder, "FF912Config.xsd"));
            // Replace needs the exact attribute text. If the XML is written differently, nothing
            // is removed and the assert on DDParam15 fails.
            File.WriteAllText(Path.Combine(folder, "FF912Config.xml"),
                File.ReadAllText(Path.Combine(TestHost.Folder, "FF912Config.xml")).Replace("ff:DDParam15=\"__RESOURCE_BLOCK_2.0.FD_EVENT_15\"", ""));
            using (TestHost host = new TestHost(TestHost.ValidInitString, folder))
            {
                Assert.Contains("DDParam15", host.Error.ToString());
                Assert.Equal(0, host.Control.ComponentManager.Count);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Parser_RejectsMalformedInitStrings()
        {
            // A fragment needs exactly one '=': none or two are both rejected.
            Assert.Equal("Cannot find name/value pair in fragment \"LogVisible\"", new Parser("Access=Online;LogVisible").ParsingError);
            Assert.Equal("Cannot find name/value pair in fragment \"EntryPoint=a=b\"", new Parser("Access=Online;EntryPoint=a=b").ParsingError);
            // Attribute names are matched without case when checking for duplicates, while the
            // value "online" is rejected because of its case.
            Assert.Equal("Multiple declaration of attribute \"access\"", new Parser("Access=Online;access=Offline").ParsingError);
            Assert.Contains("contains not allowed value \"online\"", new Parser("Access=online").ParsingError);
            Assert.Equal("Mandatory attribute \"Access\" is missing", new Parser("LogVisible=True").ParsingError);

            Parser parser = new Parser("Access=Offline");
            Assert.True(parser.IsSuccessful);
            // An attribute that is left out reads as its predefined default through the indexer.
            Assert.Equal(InitSettings.PredefinedValues.EntryPoint.Default, parser[InitSettings.Attributes.EntryPoint]);
        }
    }
}
