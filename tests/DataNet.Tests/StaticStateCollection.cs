using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace DataNet.Tests
{
    /// <summary>
    /// Tests of SettingsFile.DataNetSettings, SettingsFile.isDAQLINK and AlarmDB's database: they never run at once
    /// </summary>
    [CollectionDefinition("Static state")]
    public class StaticStateCollection : ICollectionFixture<ApplicationDataFolder>
    {
    }

    /// <summary>
    /// Created once, before the first test of the collection.
    /// </summary>
    public class ApplicationDataFolder
    {
        public ApplicationDataFolder()
        {
            // AlarmDB keeps its file in the application data folder, which Mono takes from XDG_CONFIG_HOME
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestFolder.Create());
        }
    }

    static class TestFolder
    {
        public static string Create()
        {
            // A new GUID folder on each call keeps tests from sharing files. The trailing slash
            // lets callers append file names directly.
            string Folder = Path.Combine(Path.GetTempPath(), "DataNetTests", Guid.NewGuid().ToString()) + "/";
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        // Writes a file as the program keeps it, with BinaryFormatter
        public static FileInfo Write(object Graph, string FileName)
        {
            using (FileStream Stream = File.Create(FileName))
            {
                new BinaryFormatter().Serialize(Stream, Graph);
            }
            return new FileInfo(FileName);
        }
    }
}
