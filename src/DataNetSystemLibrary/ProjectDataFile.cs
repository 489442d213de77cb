/*
 * Saves and restores a project (its nodes with their sensors, graph settings and a custom header
 * string) as one binary-serialized ProjectDataFile object. Saving copies each NodeInformation into
 * a DataFileWrapper, serializes the whole object into memory and then writes it to disk. Loading
 * reverses this, rebuilding NodeInformation objects from the wrappers. The USBDataNetFile flag is
 * captured from SettingsFile.isDAQLINK when an instance is constructed, so every saved file
 * records the mode that wrote it. Loading gives null lists and an empty header for a missing,
 * empty or mode-mismatched file, while a save failure is reported through ErrorString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace DataNet
{
    [Serializable]
    class ProjectDataFile
    {
        /// <summary>
        /// Serialized node records: filled by SaveDataFile and read back by LoadDataFile.
        /// </summary>
        public List<DataFileWrapper> ProjectNodeList = new List<DataFileWrapper>();
        public List<GraphInformation> GraphInfoArray = new List<GraphInformation>();
        /// <summary>
        /// Set only by the single-argument LoadDataFile; SaveDataFile leaves it empty, so saved
        /// files carry their nodes in ProjectNodeList instead.
        /// </summary>
        public List<NodeInformation> LoadedNodeList = new List<NodeInformation>();
        public string UserCustomHeaderStr;
        /// <summary>
        /// Deserialization restores the value stored in the file rather than the one the
        /// constructor would set, which is what lets LoadDataFile compare the saved mode with the
        /// current one.
        /// </summary>
        private bool USBDataNetFile;
        public ProjectDataFile()
        {
            USBDataNetFile = SettingsFile.isDAQLINK;
        }
        /// <summary>
        /// The out parameters overwrite the new instance's lists, so on a failed load
        /// LoadedNodeList and GraphInfoArray are null here, not empty.
        /// </summary>
        public static ProjectDataFile LoadDataFile(System.IO.FileInfo FI)
        {
            ProjectDataFile PDFile=new ProjectDataFile();
            LoadDataFile(FI, out PDFile.LoadedNodeList, out PDFile.GraphInfoArray, out PDFile.UserCustomHeaderStr);
            return PDFile;
        }
        public static void LoadDataFile(System.IO.FileInfo FI, out List<NodeInformation> LoadedNodeList, out List<GraphInformation> LoadedGraphInfoArray, out string UserCustomHeaderStr)
        {
            if (!FI.Exists)
            {
                LoadedNodeList = null;
                LoadedGraphInfoArray = null;
                UserCustomHeaderStr = "";
                return;
            }

            ProjectDataFile PDFile;
            BinaryFormatter binF = new BinaryFormatter();
            // Type lookup during deserialization goes through ProjectFileBinder.
            binF.Binder = new ProjectFileBinder();
            using (System.IO.FileStream fs = FI.OpenRead())
            {
                // A zero-length file is treated like a missing one instead of being handed to
                // Deserialize; a non-empty but unreadable file still throws from Deserialize.
                if (fs.Length > 0)
                {
                    PDFile = (ProjectDataFile)binF.Deserialize(fs);
                }
                else
                {
                    PDFile = null;
                }
            }
            if (PDFile == null)
            {
                LoadedNodeList = null;
                LoadedGraphInfoArray = null;
                UserCustomHeaderStr = "";
                return;
            }
            // A file saved with isDAQLINK true loads only while isDAQLINK is true, and the other
            // way round; a mismatch returns the same empty result as a missing file.
            if (SettingsFile.isDAQLINK)
            {
                if (!PDFile.USBDataNetFile)
                {
                    LoadedNodeList = null;
                    LoadedGraphInfoArray = null;
                    UserCustomHeaderStr = "";
                    return;
                }
            }
            else
            {
                if (PDFile.USBDataNetFile)
                {
                    LoadedNodeList = null;
                    LoadedGraphInfoArray = null;
                    UserCustomHeaderStr = "";
                    return;
                }
            }
            // Each node is rebuilt through the NodeType constructor before its fields are copied,
            // and it gets its own sensor list rather than the deserialized wrapper's list.
            List<NodeInformation> tmpLoadedNodeList = new List<NodeInformation>();
            NodeInformation tmpInfo;

            foreach (DataFileWrapper DFW in PDFile.ProjectNodeList)
            {
                tmpInfo = new NodeInformation(DFW.NodeType);
                tmpInfo.NodeComment = DFW.NodeComment;
                tmpInfo.NodeAddress = DFW.NodeAddress;
                tmpInfo.SerialNumber = DFW.SerialNumber;
                tmpInfo.TimeBetweenSamples = DFW.TimeBetweenSamples;
                tmpInfo.TimeBetweenTransmissions = DFW.TimeBetweenTransmissions;
                tmpInfo.BatteryLevel = DFW.BatteryLevel;
                tmpInfo.FirmwareVersion = DFW.FirmwareVersion;
                tmpInfo.ShowTemperatureInCelsius = DFW.ShowTemperatureInCelsius;
                tmpInfo.SensorInfoList = new List<SensorInformation>();
                foreach (SensorInformation info in DFW.SensorInfoList)
                {
                    tmpInfo.SensorInfoList.Add(info);
                }
                tmpLoadedNodeList.Add(tmpInfo);
            }
            LoadedNodeList = tmpLoadedNodeList;
            LoadedGraphInfoArray = PDFile.GraphInfoArray;
            UserCustomHeaderStr = PDFile.UserCustomHeaderStr;
            // A file saved with a null header still yields an empty string to callers.
            if (UserCustomHeaderStr == null)
                UserCustomHeaderStr = "";
        }
        /// <summary>
        /// Never throws: ErrorString is "" on success and holds the exception message otherwise,
        /// including when NodeList or a node's SensorInfoList is null.
        /// </summary>
        public static void SaveDataFile(string FileName, List<NodeInformation> NodeList, List<GraphInformation> GraphInfoArray, string UserCustomHeaderStr, out string ErrorString)
        {
            try
            {
                ErrorString = "";
                ProjectDataFile PDFile = new ProjectDataFile();
                DataFileWrapper DFW;
                foreach (NodeInformation Info in NodeList)
                {
                    DFW = new DataFileWrapper();
                    DFW.NodeComment = Info.NodeComment;
                    DFW.NodeAddress = Info.NodeAddress;
                    DFW.SerialNumber = Info.SerialNumber;
                    DFW.NodeType = Info.NodeType;
                    DFW.TimeBetweenSamples = Info.TimeBetweenSamples;
                    DFW.TimeBetweenTransmissions = Info.TimeBetweenTransmissions;
                    DFW.BatteryLevel = Info.BatteryLevel;
                    DFW.FirmwareVersion = Info.FirmwareVersion;
                    DFW.ShowTemperatureInCelsius = Info.ShowTemperatureInCelsius;
                    DFW.SensorInfoList = new List<SensorInformation>();
                    foreach (SensorInformation SensorInfo in Info.SensorInfoList)
                    {
                        DFW.SensorInfoList.Add(SensorInfo);
                    }
                    PDFile.ProjectNodeList.Add(DFW);
                }
                // The graph list and header are stored as passed, not copied.
                PDFile.GraphInfoArray = GraphInfoArray;
                PDFile.UserCustomHeaderStr = UserCustomHeaderStr;

                BinaryFormatter binF = new BinaryFormatter();
                // Serializing into memory first means a serialization error is raised before the
                // file is opened, so FileMode.Create has not yet truncated an existing file.
                MemoryStream ms = new MemoryStream();
                binF.Serialize(ms, PDFile);
                // FileMode.Create creates the file or truncates an existing one; FileShare.Read
                // lets other readers open it while it is written.
                using (System.IO.FileStream fs = new System.IO.FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    ms.WriteTo(fs);
                }
            }
            catch (Exception e)
            {
                ErrorString = e.Message;
            }
        }
    }
}
