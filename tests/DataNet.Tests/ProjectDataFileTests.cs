/*
 * Tests ProjectDataFile's project files. A saved project loads back its nodes, graphs and header,
 * and a failed save reports an error and keeps the earlier file. A file holding a type outside the
 * project's types is refused on load, and a missing file, or one saved in the other mode, loads
 * nothing. The tests share the static mode flag, hence the shared collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace DataNet.Tests
{
    [Collection("Static state")]
    public class ProjectDataFileTests
    {
        /// <summary>
        /// A logger node with a comment, an address, a serial number and one sample on its first
        /// sensor, which are the values the load test checks.
        /// </summary>
        static NodeInformation Freezer()
        {
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920) { NodeComment = "Freezer", NodeAddress = 0x1234, SerialNumber = 5678 };
            Node.SensorInfoList[0].SampleTimeArray.Add(new DateTime(2026, 12, 10, 10, 0, 0));
            Node.SensorInfoList[0].SampleValueArray.Add(-18.5f);
            return Node;
        }

        [Fact]
        public void SavedProjectLoadsBackItsNodesGraphsAndHeader()
        {
            string FileName = TestFolder.Create() + "Project.dnp";
            NodeInformation Node = Freezer();
            PlotInformation Plot = new PlotInformation(0) { NodeInfo = Node, SensorInfo = Node.SensorInfoList[0], PlotColor = Color.Blue };
            List<GraphInformation> Graphs = new List<GraphInformation> { new GraphInformation("Freezer graph", new List<PlotInformation> { Plot }) };

            string Error;
            ProjectDataFile.SaveDataFile(FileName, new List<NodeInformation> { Node }, Graphs, "Header", out Error);
            ProjectDataFile Loaded = ProjectDataFile.LoadDataFile(new FileInfo(FileName));

            NodeInformation LoadedNode = Assert.Single(Loaded.LoadedNodeList);
            Assert.Equal(NodeTypeEnum.DNL920, LoadedNode.NodeType);
            Assert.Equal("Freezer", LoadedNode.NodeComment);
            Assert.Equal(0x1234UL, LoadedNode.NodeAddress);
            Assert.Equal(5678U, LoadedNode.SerialNumber);
            // The node comes back with all six of its sensors.
            Assert.Equal(6, LoadedNode.SensorInfoList.Count);
            Assert.Equal(-18.5f, Assert.Single(LoadedNode.SensorInfoList[0].SampleValueArray));
            GraphInformation Graph = Assert.Single(Loaded.GraphInfoArray);
            Assert.Equal("Freezer graph", Graph.GraphName);
            Assert.Equal(Color.Blue, Assert.Single(Graph.GraphPlotInfoArray).PlotColor);
            Assert.Equal("Header", Loaded.UserCustomHeaderStr);
            // SaveDataFile reports success through an empty error string.
            Assert.Equal("", Error);
        }

        [Fact]
        public void ProjectThatCannotBeSavedOrHoldsOtherTypesFails()
        {
            string Folder = TestFolder.Create();
            string Error;
            // Saving into a folder that does not exist yields a non-empty error instead of an
            // exception.
            ProjectDataFile.SaveDataFile(Folder + "Missing folder/Project.dnp", new List<NodeInformation> { Freezer() }, new List<GraphInformation>(), "Header", out Error);
            Assert.NotEqual("", Error);

            // A project that cannot be written keeps the one saved before
            ProjectDataFile.SaveDataFile(Folder + "Saved.dnp", new List<NodeInformation> { Freezer() }, new List<GraphInformation>(), "Header", out Error);
            NodeInformation Unserializable = Freezer();
            // The sensor subclass has no [Serializable] attribute, so this save fails, and the
            // load after it must still find the node saved just before.
            Unserializable.SensorInfoList[0] = new UnserializableSensor();
            ProjectDataFile.SaveDataFile(Folder + "Saved.dnp", new List<NodeInformation> { Unserializable }, new List<GraphInformation>(), "Header", out Error);
            Assert.NotEqual("", Error);
            Assert.Equal("Freezer", Assert.Single(ProjectDataFile.LoadDataFile(new FileInfo(Folder + "Saved.dnp")).LoadedNodeList).NodeComment);

            ProjectDataFile Project = new ProjectDataFile();
            NodeInformation Node = Freezer();
            // A Version is outside what ProjectFileBinder admits, so loading this file is expected
            // to throw a SerializationException.
            Node.BatteryEMailContactList.Add(new Version(1, 0));
            Project.LoadedNodeList.Add(Node);
            FileInfo ProjectFile = TestFolder.Write(Project, Folder + "Project.dnp");
            Assert.Throws<SerializationException>(() => ProjectDataFile.LoadDataFile(ProjectFile));
            // and leaves the file free to be written
            File.WriteAllText(ProjectFile.FullName, "");
        }

        class UnserializableSensor : SensorInformation
        {
            public UnserializableSensor() : base(0)
            {
            }
        }

        [Fact]
        public void MissingProjectOrOneOfTheOtherModeLoadsNothing()
        {
            string Folder = TestFolder.Create();
            List<NodeInformation> Nodes;
            List<GraphInformation> Graphs;
            string Header, Error;
            // A missing file leaves the node and graph lists null and the header empty.
            ProjectDataFile.LoadDataFile(new FileInfo(Folder + "Missing.dnp"), out Nodes, out Graphs, out Header);
            Assert.Equal(new object[] { null, null, "" }, new object[] { Nodes, Graphs, Header });

            // Each pass saves with the mode flag one way and loads with it the other way; the
            // finally block resets the flag to false even if the save or load throws.
            foreach (bool SavedInDAQLINK in new[] { false, true })
            {
                try
                {
                    SettingsFile.isDAQLINK = SavedInDAQLINK;
                    ProjectDataFile.SaveDataFile(Folder + "Project.dnp", new List<NodeInformation> { Freezer() }, new List<GraphInformation>(), "Header", out Error);
                    SettingsFile.isDAQLINK = !SavedInDAQLINK;
                    ProjectDataFile.LoadDataFile(new FileInfo(Folder + "Project.dnp"), out Nodes, out Graphs, out Header);
                }
                finally
                {
                    SettingsFile.isDAQLINK = false;
                }
                // A project of the other mode loads like a missing file, with null lists and an
                // empty header.
                Assert.Equal(new object[] { null, null, "" }, new object[] { Nodes, Graphs, Header });
            }
        }
    }
}
