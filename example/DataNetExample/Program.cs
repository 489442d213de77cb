/*
 * Takes a folder and optional logger serial numbers. When the folder has no Settings.dna, it
 * builds settings with one DNL920 logger per serial number and writes them. It then loads the
 * file, prints the setup command for each node and writes the loaded settings back.
 * SettingsFile.DataNetSettings is read only after LoadSettings has returned true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DataNet;

namespace DataNetExample
{
    /// <summary>
    /// A caller of DataNet: it keeps the settings of a folder, loads them and builds the setup command of each logger
    /// </summary>
    static class Program
    {
        // The program keeps its settings with BinaryFormatter
        static void WriteSettings(SettingsFile Settings, FileInfo SettingsFileInfo)
        {
            // FileInfo.Create makes the file or truncates an existing one, so each write replaces
            // the whole previous contents.
            using (FileStream Stream = SettingsFileInfo.Create())
            {
                new BinaryFormatter().Serialize(Stream, Settings);
            }
        }

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: DataNetExample FOLDER [SERIAL_NUMBER ...]");
                return 2;
            }
            // The trailing slash lets plain concatenation put Settings.dna and Data/ inside the
            // folder; a relative argument such as logs is first resolved against the current
            // directory.
            string Folder = Path.GetFullPath(args[0]) + "/";
            FileInfo SettingsFileInfo = new FileInfo(Folder + "Settings.dna");

            // Settings are made only when the file is absent; if the file already exists, any
            // serial numbers given are ignored.
            if (!SettingsFileInfo.Exists)
            {
                SettingsFile Settings = new SettingsFile { DataNetDataFilesFolderPath = Folder + "Data/", DefinedSensorList = new DefinedSensorListClass(), NodeInfoList = new List<NodeInformation>() };
                for (int ArgIndex = 1; ArgIndex < args.Length; ArgIndex++)
                {
                    // uint.Parse throws on text that is not a number or lies outside 0 to
                    // 4294967295, and nothing catches it, so such an argument ends the program.
                    NodeInformation Logger = new NodeInformation(NodeTypeEnum.DNL920) { SerialNumber = uint.Parse(args[ArgIndex]), ShowTemperatureInCelsius = true, StatusRun = true };
                    // Indexing by the enum value relies on the constructor having already added
                    // six sensors in input order.
                    Logger.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveSensor = true;
                    Logger.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveHighAlarm = true;
                    Logger.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].HighAlarmValue = 8;
                    Settings.NodeInfoList.Add(Logger);
                }
                // Does nothing if the folder exists; it is needed so that Create has a directory
                // to write into, though the Data/ subfolder is not made here.
                Directory.CreateDirectory(Folder);
                WriteSettings(Settings, SettingsFileInfo);
                // FileInfo caches file state, so Refresh makes it match the file just written
                // before it goes to LoadSettings.
                SettingsFileInfo.Refresh();
                Console.WriteLine("Made " + SettingsFileInfo.FullName);
            }

            if (!SettingsFile.LoadSettings(SettingsFileInfo))
            {
                Console.WriteLine("Settings not loaded: " + SettingsFileInfo.FullName + " is broken or not a DataNet settings file");
                return 1;
            }
            SettingsFile Loaded = SettingsFile.DataNetSettings;
            Console.WriteLine("Settings loaded, run number " + Loaded.RunNumber);
            foreach (NodeInformation Node in Loaded.NodeInfoList)
            {
                CommandParameters Command = new CommandParameters(Node);
                // X2 prints at least two uppercase hex digits, so a mode of 10 shows as 0x0A.
                Console.WriteLine(Node.NodeType + " serial number " + Node.SerialNumber + ": setup command " + Command.CommandOpCode +
                    ", DataLoggerMode 0x" + Command.DataLoggerMode.ToString("X2") + ", internal temperature " + Command.InternalTemperatureState +
                    ", high alarm " + Command.InternalTemperatureHighAlarmValue);
            }
            // Writes the loaded object back over the file on every successful run.
            WriteSettings(Loaded, SettingsFileInfo);
            return 0;
        }
    }
}
