/*
 * Tests SettingsFile.LoadSettings. A loaded file becomes SettingsFile.DataNetSettings with its run
 * count raised, its nodes marked offline and filled out, the data folder created, and its defined
 * sensors indexed and given ranges. A file of the other mode, or one that is not a settings file,
 * is refused. The tests share static settings, hence the shared collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DataNet.Tests
{
    [Collection("Static state")]
    public class SettingsFileTests
    {
        [Fact]
        public void LoadSettingsCountsTheRunAndPreparesNodesDataFolderAndDefinedSensors()
        {
            string Folder = TestFolder.Create();
            SettingsFile Settings = new SettingsFile { DataNetDataFilesFolderPath = Folder + "Data/", RunNumber = 4, DataWasNotSavedBeforeExit = true };
            Settings.NodeInfoList = new List<NodeInformation> { new NodeInformation(NodeTypeEnum.DNL920), new NodeInformation(NodeTypeEnum.ZigBeeCoordinator), new NodeInformation(NodeTypeEnum.ZigBeeRouter) };
            // saved with two sensors
            Settings.NodeInfoList[0].SensorInfoList.RemoveRange(2, 4);
            Settings.DefinedSensorList = new DefinedSensorListClass
            {
                new SystemSensorInformation { SensorType = SensorTypeEnum.Voltage0_1V, StartValue = 1, StepValue = 0.5f, NumberOfDecimalPlaces = 3 },
                // saved with a negative step by an old version
                new SystemSensorInformation { SensorType = SensorTypeEnum.Current4_20mA, StartValue = 10, StepValue = -1 }
            };

            Assert.True(SettingsFile.LoadSettings(TestFolder.Write(Settings, Folder + "Settings.dna")));

            SettingsFile Loaded = SettingsFile.DataNetSettings;
            // RunNumber 4 in the file loads as 5.
            Assert.Equal(5, Loaded.RunNumber);
            // Only the logger node is set to download all its data on discovery; the other two
            // node types are not.
            Assert.Equal(new[] { true, false, false }, Loaded.NodeInfoList.Select(Node => Node.DownloadAllDataUponDiscovery));
            Assert.All(Loaded.NodeInfoList, Node => Assert.True(Node.Offline));
            // The logger saved with two sensors comes back with six, with inputs 0 to 5 in order.
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5 }, Loaded.NodeInfoList[0].SensorInfoList.Select(Sensor => Sensor.SensorInput));
            Assert.True(Directory.Exists(Folder + "Data/"));
            Assert.Same(Loaded.DefinedSensorList, SensorInformation.DefinedSensorList);
            // Defined sensors are numbered from 1 in list order.
            Assert.Equal(new short[] { 1, 2 }, Loaded.DefinedSensorList.Select(Sensor => Sensor.Index));
            Assert.Equal("f3", Loaded.DefinedSensorList[0].FormatString);
            // Each range spans 65535 steps of StepValue from StartValue: 1 to 1 + 65535 × 0.5 =
            // 32768.5, while the step of -1 from 10 gives 10 - 65535 = -65525 as the minimum and
            // 10 as the maximum; three decimal places give the format f3.
            Assert.Equal(new[] { 1f, 1 + 65535 * 0.5f }, new[] { Loaded.DefinedSensorList[0].SensorMinimum, Loaded.DefinedSensorList[0].SensorMaximum });
            Assert.Equal(new[] { 10f - 65535, 10f }, new[] { Loaded.DefinedSensorList[1].SensorMinimum, Loaded.DefinedSensorList[1].SensorMaximum });
        }

        [Fact]
        public void LoadSettingsRefusesAFileOfTheOtherModeOrNoSettingsFile()
        {
            string Folder = TestFolder.Create();
            try
            {
                SettingsFile.isDAQLINK = true;
                // a new settings file: no sensor defined yet
                FileInfo DAQLINKFile = TestFolder.Write(new SettingsFile { DataNetDataFilesFolderPath = Folder }, Folder + "Settings.dna");
                SettingsFile.isDAQLINK = false;
                // A file saved while the mode flag was true is refused when loaded with the flag
                // false, and accepted once the flag matches.
                Assert.False(SettingsFile.LoadSettings(DAQLINKFile));
                SettingsFile.isDAQLINK = true;
                Assert.True(SettingsFile.LoadSettings(DAQLINKFile));
                // A settings object made without function parameters loads with
                // MKTActivationEnergy at 60.
                Assert.Equal(60f, SettingsFile.DataNetSettings.FunctionsParameters.MKTActivationEnergy);
            }
            finally
            {
                SettingsFile.isDAQLINK = false;
            }

            File.WriteAllText(Folder + "Broken.dna", "not a settings file");
            // Text that is not a serialized settings file makes LoadSettings return false instead
            // of throwing.
            Assert.False(SettingsFile.LoadSettings(new FileInfo(Folder + "Broken.dna")));
            // and leaves the file free to be written
            File.WriteAllText(Folder + "Broken.dna", "");
        }
    }
}
