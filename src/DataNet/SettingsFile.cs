/*
 * Holds the application's settings as one binary-serialized object kept in a static instance, plus
 * the graph and plot records. LoadSettings loads the alarm database and deserializes the file with
 * BinaryFormatter into DataNetSettings. During that call, the OnDeserialized hook fills null
 * lists, resets each node's live status, recomputes sensor ranges and creates the data folder.
 * LoadSettings then rejects a file from the other program mode, flags nodes for a full download
 * after an unsaved exit, and bumps the run counter. Last, it prepares the defined-sensor list,
 * which reads the static instance and so must run after it is assigned. GraphInformation turns
 * runtime PlotInformation objects into plain BasePlotInformation records for storage.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using AuxiliaryLibrary;
using System.Security;
using System.Security.Cryptography;

using DataNetBase;


namespace DataNet
{
    /// <summary>
    /// Every non-static field without [NonSerialized] is written to and read from the settings file
    /// by BinaryFormatter. Field initializers do not run on deserialization, so fields missing from
    /// an older file come back as null or zero and are repaired in OnDeserializedMethod.
    /// </summary>
    [Serializable]
    public class SettingsFile
    {

        /// <summary>
        /// isDAQLINK is used to seperate DataNet in to two version DAQ link or DataNet
        ///     daq link mode will not create the Loggers menu
        /// </summary>
        [NonSerialized]
        public static bool isDAQLINK = false;

        public string LastPortName = "";

        public PictureBoxSizeMode MapViewBackgroundSizeMode = PictureBoxSizeMode.CenterImage;
        public FormWindowState WindowState = FormWindowState.Maximized;
        public Size WindowSize = new Size(1024, 768);
        public Point WindowLocation = new Point(0, 0);

        //DataNetServer Connections

        public EMailSettingsInformation EMailSettingsInfo = new EMailSettingsInformation();
        public GSMInformation GSMInfo = new GSMInformation(false, 0, 9600, 300);
    
        // In SubController

        public byte MaximumCommandsToHandle = 10;
        public byte MaximumDownloadFirmwareCommandsToHandle = 2;
        public bool AutomaticDownloadOnStarup = true;

        public CoordinatorExtraInformation CoordinatorExtraInfo = new CoordinatorExtraInformation();

        /// <summary>
        /// The one loaded settings instance that LoadSettings assigns. InitializeDefinedSensorList
        /// reads its DefinedSensorIndexer, so that method is only usable once this is set.
        /// </summary>
        [NonSerialized]
        public static SettingsFile DataNetSettings;

        /// <summary>
        /// No default folder is set here. OnDeserializedMethod and LoadSettings both pass this
        /// value to DirectoryInfo and create the folder when it is missing.
        /// </summary>
        private string _DataNetDataFilesFolderPath = null;

        public string DataNetDataFilesFolderPath
        {
            get
            {
                return _DataNetDataFilesFolderPath;
            }
            set
            {
                _DataNetDataFilesFolderPath = value;
            }
        }

        public string AlternativDataNetDataFilesFolderPath
        {
            get
            {
                // A null or empty value is replaced on first read by the user's roaming
                // application-data folder with a trailing backslash. The same read also resets
                // ReceptionAlarmDelayInMinutes to 5, so merely reading this property can change
                // that setting.
                if (_AlternativDataNetDataFilesFolderPath == null || _AlternativDataNetDataFilesFolderPath == string.Empty)
                {
                    _AlternativDataNetDataFilesFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\";

                    // also write 5 at the same time to ReceptionAlarmDelayInMinutes
                    ReceptionAlarmDelayInMinutes = 5;

                }
                return _AlternativDataNetDataFilesFolderPath;
            }
            set
            {
                _AlternativDataNetDataFilesFolderPath = value;
            }

        }

        public bool GraphGridMode = true;
        public bool XAxisAutoTicksDevisions = true;    // For the simple default Ticks devisions calculation check box

        public bool Autoupdate = false;
        /// <summary>
        /// Left null for a new object and replaced with an empty list by InitializeNodeInfoList
        /// after deserialization, before OnDeserializedMethod walks the nodes.
        /// </summary>
        public List<NodeInformation> NodeInfoList = null;
        public List<GroupByUnitInfo> GroupByUnitInfoList = null;        // two list one for group by Unit and one for System
        public List<LinePropertiesInfo> LinePropertiesInfoList = null;

        public bool UseGroupByUnit = false;
        public bool UseSystemLineProperties = false;

        public int DataFilterRate;
        public AdvancedOpenFilterTypeEnum DataFilterType;
        public DefinedSensorListClass DefinedSensorList = null;

        public bool SaveTextDataFiles = false;
        public int SaveTimerInterval;
        public string CalibrationPassword;

        public Color HighAlarmColor;
        public Color HighWarningColor;
        public Color LowAlarmColor;
        public Color LowWarningColor;

        public FunctionsParametersStruct FunctionsParameters;

        //Sensor Settings array -> num should match Global sensor types
        public List<SensorSettings> SensorSettingsArray;

        //
        //General        
        //

        public string DateFormat;
        public string TimeFormat;
        public string DateTimeFormat;

        public bool CelsiusMode;

        //Minimize to taksbar icon
        public bool MinimizeToTaskbarIcon = false;

        //Startup
        public bool autoStartup = false;

        //
        // mail 
        //
        public bool IgnoreRegionalSettingsWhenExportingToCSV = false;

        //
        //Contacts
        //

        public List<ContactInformation> ContactsInfoList;

        public List<GroupContactsInformation> GroupContactsInfoList;


        /// <summary>
        /// Filter Loggers by Serial Number
        /// </summary>
        public bool FilterLoggersBySerialNumber = false;

        public List<uint> AllowedLoggerList = null;

        public List<string> AutoCommentList = null;

        public bool UseAutoComment = false;

        public int AutoCommentIndex = 0;

        //
        // Axis settings in Ticks
        //
        public string CFRDBPath;
        public byte XAxisNumberOfMajorTicks;    // For the manual TickMarks calculation
        public byte XAxisNumberOfMinorTicks;
        public bool XAxisManualTicksDevisions = false;

        public DateTime LastFirmwareFileTime = DateTime.MinValue;

        public bool AutoUpdateCurrentlyUnknownNodes;

        public bool DataWasNotSavedBeforeExit = false;

        public List<bool> ProductionAutoCelsiusList = null;

        /// <summary>
        /// The initializer captures the static mode flag when the object is constructed, and the
        /// value is then saved with the file. LoadSettings compares the stored value with the
        /// current isDAQLINK and refuses a file made in the other mode.
        /// </summary>
        bool USBDataNetFile = isDAQLINK;

        /// <summary>
        /// After deserialization, a negative value is reset to 5. The getter of
        /// AlternativDataNetDataFilesFolderPath also sets it to 5 when that path is empty.
        /// </summary>
        public Int16 ReceptionAlarmDelayInMinutes;

        /// <summary>
        /// Counter for handing out defined-sensor Index values. It is pre-incremented, so with a
        /// stored value of 3, two sensors with Index 0 receive 4 and 5.
        /// </summary>
        public short DefinedSensorIndexer;

        //Use Alternativ path for DataNetDataFiles
        public bool UseAlternativDataFilesPath = false;

        //Diplay unit label on mapview
        public bool DisplayUnitLabelOnMapView;

        string _AlternativDataNetDataFilesFolderPath = null;

        public bool ShowNetworkPaths;

        /// <summary>
        /// Incremented once for every successfully deserialized load.
        /// </summary>
        public int RunNumber;


        /// <summary>
        /// Builds each defined sensor's numeric format string from its decimal places, for example
        /// 2 places gives "f2". An Index of 0 counts as unassigned and takes the next value of the
        /// static instance's DefinedSensorIndexer. It finally publishes the list to the static
        /// SensorInformation.DefinedSensorList.
        /// </summary>
        void InitializeDefinedSensorList()
        {

            if (DefinedSensorList == null)
            {
                DefinedSensorList = new DefinedSensorListClass();
            }

            for (int i = 0; i < DefinedSensorList.Count; i++)
            {
                DefinedSensorList[i].FormatString = "f" + DefinedSensorList[i].NumberOfDecimalPlaces.ToString();

                if (DefinedSensorList[i].Index == 0)
                {
                    DefinedSensorList[i].Index = ++DataNetSettings.DefinedSensorIndexer;
                }
            }

            SensorInformation.DefinedSensorList = DefinedSensorList;
        }

        /// <summary>
        /// Appends SensorSettings(2) entries until there is one per system sensor type. For
        /// example, 5 saved entries and 8 system types add 3. It then sets each system sensor's
        /// format string from the matching entry, so the padding must come first or indexing would
        /// run past the end.
        /// </summary>
        void InitializeSensorSettingsArray()
        {
            if (SensorSettingsArray == null)
            {
                SensorSettingsArray = new List<SensorSettings>();
            }

            // !!!! this is very important,  should make sure this preformed after DataNet was deserialize
            for (int i = SensorSettingsArray.Count; i < SensorInformation.SystemSensorInfoList.Count; i++)
            {
                SensorSettingsArray.Add(new SensorSettings(2));
            }

            for (int i = 0; i < SensorInformation.SystemSensorInfoList.Count; i++)
            {
                SensorInformation.SystemSensorInfoList[i].FormatString = "f" + SensorSettingsArray[i].DecimalPlaces.ToString();
            }           
        }

        void InitializeNodeInfoList()
        {
            if (NodeInfoList == null)
            {
                NodeInfoList = new List<NodeInformation>();
            }
        }

        /// <summary>
        /// Creates the list if it is missing. Any contact whose ID is below 1 gets a new one from
        /// GenerateNewID, so loaded contacts end up with positive IDs.
        /// </summary>
        void InitializeContactsInfoList()
        {
            if (ContactsInfoList == null)
            {
                ContactsInfoList = new List<ContactInformation>();
            }

            foreach (ContactInformation item in ContactsInfoList)
            {
                if (item.ContactID < 1)
                {
                    item.GenerateNewID();
                }
            }
        }
        /// <summary>
        /// Same repair as for single contacts, applied to group contacts: a missing list is created
        /// and any ID below 1 is regenerated.
        /// </summary>
        void InitializeGroupContactsInfoList()
        {
            if (GroupContactsInfoList == null)
            {
                GroupContactsInfoList = new List<GroupContactsInformation>();
            }

            foreach (GroupContactsInformation item in GroupContactsInfoList)
            {
                if (item.ContactID < 1)
                {
                    item.GenerateNewID();
                }
            }
        }

        /// <summary>
        /// BinaryFormatter calls this inside Deserialize, before LoadSettings receives the object,
        /// so the static DataNetSettings does not yet point at this instance.
        /// </summary>
        [OnDeserialized()]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // All repairs share one try. An exception in any step ends the method there and skips
            // every later step without reporting it.
            try
            {
                if(ReceptionAlarmDelayInMinutes < 0)
                {
                    ReceptionAlarmDelayInMinutes = 5;
                }

                if (CoordinatorExtraInfo == null)
                {
                    CoordinatorExtraInfo = new CoordinatorExtraInformation();
                }

                // InitializeNodeInfoList must run before the node loop below, which would fail on
                // a null NodeInfoList.
                InitializeSensorSettingsArray();
                InitializeNodeInfoList();
                InitializeContactsInfoList();
                InitializeGroupContactsInfoList();

                if (GroupByUnitInfoList == null)
                {
                    GroupByUnitInfoList = new List<GroupByUnitInfo>();
                }

                if (LinePropertiesInfoList == null)
                {
                    LinePropertiesInfoList = new List<LinePropertiesInfo>();
                }

                if (AllowedLoggerList == null)
                {
                    AllowedLoggerList = new List<uint>();
                }

                byte j;
                foreach (NodeInformation N in NodeInfoList)
                {
                    // A label at (0,0) is treated as never placed and is moved onto the node's
                    // icon position.
                    if(N.LabelRelativeXLocationOnMap == 0 && N.LabelRelativeYLocationOnMap == 0)
                    {
                        N.LabelRelativeXLocationOnMap = N.IconRelativeXLocationOnMap;
                        N.LabelRelativeYLocationOnMap = N.IconRelativeYLocationOnMap;
                    }

                    if (N.ChildrenNetworkIDList == null)
                    {
                        N.ChildrenNetworkIDList = new List<UInt16>();
                    }

                    // Live status is not trusted from the file. Every node starts offline with
                    // battery 0, High reception, alarm cleared, and a no-communication limit of
                    // 30*60 = 1800 seconds.
                    N.LastTimeAskedChildrenForNodeFound = DateTime.MinValue;
                    N.Offline = true;
                    N.BatteryLevel = 0;
                    N.ReceptionLevel = ReceptionLevels.High;
                    N.MaxNoCommunicationTimeInSeconds = 30 * 60;

                    if (N.SensorInfoList == null)
                    {
                        N.SensorInfoList = new List<SensorInformation>();
                    }

                    if (N.SetupInfoList == null)
                    {
                        N.SetupInfoList = new NodeSetupInformationListWrapper();
                    }

                    if (N.SensorsSetupInfoList == null)
                    {
                        N.SensorsSetupInfoList = new List<SensorSetupInformationListWrapper>();
                    }

                    // Nodes with fewer than 6 sensors are padded to 6. For example, 4 saved
                    // sensors add SensorInformation(4) and SensorInformation(5). The setup wrapper
                    // list is padded in the same loop, but only when this branch runs.
                    if (N.SensorInfoList.Count < 6)
                    {
                        for (j = 0; j < 6; j++)
                        {
                            if (N.SensorInfoList.Count <= j)
                            {
                                N.SensorInfoList.Add(new SensorInformation(j));
                            }

                            if (N.SensorsSetupInfoList.Count <= j)
                            {
                                N.SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
                            }
                        }
                    }

                    N.MoveDataBeforeDownload = false;

                    if (N.BatteryEMailContactList == null)
                    {
                        N.BatteryEMailContactList = new List<object>();
                    }

                    if (N.ConnectivityEMailContactList == null)
                    {
                        N.ConnectivityEMailContactList = new List<object>();
                    }

                    N.AlarmStatus = false;

                    if (N.EventList == null)
                    {
                        N.EventList = new EventInformationList();
                    }

                }

                int NumOfSteps;                              
                // A null list is replaced by an empty one, so the loop simply runs zero times for
                // a new settings file.
                foreach (SensorInformation item in DefinedSensorList ?? new DefinedSensorListClass()) // none yet in a new settings file
                {                    
                    // The system list is indexed by the numeric value of the sensor type, so each
                    // SensorType value must lie within that list.
                    NumOfSteps = SensorInformation.SystemSensorInfoList[(int)item.SensorType].NumberOfSteps;

                    // Fix for the existing users who did save their folder sensor Minimum  Maximum
                    item.SensorMinimum = item.StartValue;
                    // The range is always recomputed from start, step and step count. For example,
                    // start -40, step 0.5 and 200 steps give a minimum of -40 and a maximum of 60.
                    item.SensorMaximum = item.StartValue + NumOfSteps * item.StepValue;

                    // to old version users who saved it as negative because of a bug
                    if (item.SensorMaximum < item.SensorMinimum)
                    {
                        item.SensorMinimum = item.StartValue + NumOfSteps * item.StepValue;
                        item.SensorMaximum = item.StartValue;
                    }
                }

                // Make sure the DataNetDataFilesFolder exists

                DirectoryInfo DI = new DirectoryInfo(DataNetDataFilesFolderPath);
                if (DI.Exists == false)
                {
                    DI.Create();
                }

                if (AllowedLoggerList == null)
                {
                    AllowedLoggerList = new List<uint>();
                }

                // An activation energy of 0 counts as unset and loads the defaults 60, 0 and 20
                // for the energy and the two limits.
                if (FunctionsParameters.MKTActivationEnergy == 0)
                {
                    FunctionsParameters.MKTActivationEnergy = 60f;
                    FunctionsParameters.MKTLowLimit = 0f;
                    FunctionsParameters.MKTHighLimit = 20f;
                }
            }

            catch (Exception)
            {
            }
        }

        // Loads all the settings
        // Returns True of the load is successfull and False if not
        public static bool LoadSettings(FileInfo FI)
        {

            // The alarm database loads before the settings, and any failure there is ignored, so
            // it never blocks loading the settings.
            try
            {
                AlarmDB.LoadAlarmDB();
            }
            catch (Exception)
            {
            }

            try
            {
                // When the file is absent, nothing is deserialized and DataNetSettings keeps
                // whatever it already held.
                if (FI.Exists)
                {
                    BinaryFormatter B = new BinaryFormatter();
                    using (Stream S = FI.OpenRead())
                    {
                        DataNetSettings = (SettingsFile)B.Deserialize(S);
                    }

                    if (DataNetSettings == null)
                    {
                        throw new Exception("Invalid file");
                    }

                    // A mode mismatch returns false after DataNetSettings has already been
                    // replaced by the rejected instance.
                    if (isDAQLINK && !DataNetSettings.USBDataNetFile)
                    {
                        return false;
                    }

                    if (!isDAQLINK && DataNetSettings.USBDataNetFile)
                    {
                        return false;
                    }

                    if (DataNetSettings.DataWasNotSavedBeforeExit)
                    {
                        // After an unsaved exit, every node other than coordinators, routers and
                        // DNR800 units is marked to download all its data when it is discovered
                        // again.
                        foreach (NodeInformation NodeInfo in DataNetSettings.NodeInfoList)
                        {
                            if (NodeInfo.NodeType != NodeTypeEnum.ZigBeeCoordinator && NodeInfo.NodeType != NodeTypeEnum.ZigBeeRouter && NodeInfo.NodeType != NodeTypeEnum.DNR800)
                            {
                                NodeInfo.DownloadAllDataUponDiscovery = true;
                            }
                        }
                    }

                    DataNetSettings.RunNumber++;

                }
            }

            catch (Exception)
            {
                // Any failure here, including an unreadable or corrupt file, makes the load report
                // false.
                return false;
            }

            //
            // GlobalResources - make sure global folders exist
            try
            {
                DirectoryInfo DI;

                // Makes sure the data folder exists a second time, outside the deserialization
                // hook, with failures ignored.
                DI = new DirectoryInfo(DataNetSettings.DataNetDataFilesFolderPath);
                if (DI.Exists == false)
                {
                    DI.Create();
                }
            }

            catch (Exception)
            {
            }

            // Runs only now because it reads the static DataNetSettings, which
            // OnDeserializedMethod could not yet use.
            DataNetSettings.InitializeDefinedSensorList();

            return true;
        }
    }


    //
    // Class GroupByUnitInfo
    //
    [Serializable]
    public class GroupByUnitInfo
    {
        public string UnitString;
        public bool Autoscale;
        public double Minimum = 0;
        public double Maximum;
        [NonSerialized]
        public double PotentialMinimum = 0;
        [NonSerialized]
        public double PotentialMaximum;
        /// <summary>
        /// Not saved, so it is 0 after every load until something assigns it.
        /// </summary>
        [NonSerialized]
        public int GroupsMainPlotIndex;

        public GroupByUnitInfo(string UnitString, bool Autoscale, double Minimum, double Maximum)
        {

            this.UnitString = UnitString;
            this.Autoscale = Autoscale;
            this.Minimum = Minimum;
            this.Maximum = Maximum;

            this.PotentialMinimum = Minimum;
            this.PotentialMaximum = Maximum;
        }

        [OnDeserialized()]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            this.PotentialMinimum = Minimum;
            this.PotentialMaximum = Maximum;
        }
    }

    //
    // Class GraphInformation
    //
    // Holds all the information for a specific Graph
    [Serializable]
    public class GraphInformation
    {
        // Graph name
        public string GraphName;

        // Array of all the plots associated with the graph
        public List<BasePlotInformation> GraphPlotInfoArray;

        // Store the tree node that holds this graph
        [NonSerialized]
        public TreeNode GraphTreeNode;

        /// <summary>
        /// Copies the display settings of each runtime plot into a new BasePlotInformation. The
        /// data arrays and the node reference stay out of the stored record. PlotInformation has no
        /// [Serializable] attribute, so only these base records can be written by BinaryFormatter.
        /// </summary>
        public GraphInformation(string GraphName, List<PlotInformation> PlotInfoArray)
        {
            this.GraphName = GraphName;
            this.GraphPlotInfoArray = new List<BasePlotInformation>();

            BasePlotInformation BPInfo;

            foreach (PlotInformation PInfo in PlotInfoArray)
            {
                BPInfo = new BasePlotInformation();

                BPInfo.NodeAddress = PInfo.NodeAddress;
                BPInfo.PlotSensorInfo = PInfo.SensorInfo;
                BPInfo.ScaleMinimum = PInfo.ScaleMinimum;
                BPInfo.ScaleMaximum = PInfo.ScaleMaximum;
                BPInfo.MinimumSample = PInfo.MinimumSample;
                BPInfo.MaximumSample = PInfo.MaximumSample;
                BPInfo.Autoscale = PInfo.Autoscale;
                BPInfo.PlotColor = PInfo.PlotColor;
                BPInfo.PlotWidth = PInfo.PlotWidth;
                BPInfo.MinimumRangeToDisplay = PInfo.MinimumRangeToDisplay;

                GraphPlotInfoArray.Add(BPInfo);
            }
        }
    }


    //
    // Class BasePlotInformation
    //
    // Holds all the information of one plot inside a graph 
    [Serializable]
    public class BasePlotInformation
    {
        // Plot's node id
        public UInt64 NodeAddress;

        // Plot's Sensor information
        public SensorInformation PlotSensorInfo;

        // Minimum scale value
        public double ScaleMinimum;

        // Maximum scale value
        public double ScaleMaximum;

        // Sample minimum
        public double MinimumSample;

        // Sample maximum
        public double MaximumSample;

        // Autoscale
        public bool Autoscale;

        // Plot color
        public Color PlotColor;

        // Plot width
        public Int16 PlotWidth;

        // Minimum range to display in graph
        public double MinimumRangeToDisplay;
    }

    /// <summary>
    /// Runtime plot that adds the sampled X/Y data arrays and a node reference on top of the
    /// storable plot fields.
    /// </summary>
    public class PlotInformation : BasePlotInformation
    {
        // XData for the graph
        public double[] XDataArray;

        // YData for the graph
        public double[] YDataArray;

        public SensorInformation SensorInfo
        {
            get
            {
                return this.PlotSensorInfo;
            }

            set
            {
                PlotSensorInfo = value;
                // Setting a non-null sensor also loads the minimum display range of its system
                // sensor type. A null sensor, or a type with no system info, leaves
                // MinimumRangeToDisplay unchanged.
                if (PlotSensorInfo != null)
                {
                    SystemSensorInformation ssi = SensorInformation.GetSystemSensorInfo(PlotSensorInfo.SensorType);
                    if (ssi != null)
                    {
                        MinimumRangeToDisplay = ssi.MinimumRangeToDisplay;
                    }
                }
            }
        }

        private NodeInformation PlotNodeInfo;
        public NodeInformation NodeInfo
        {
            get
            {
                return this.PlotNodeInfo;
            }

            set
            {
                PlotNodeInfo = value;

                // Clearing the node also sets the stored NodeAddress to 0, so the address always
                // follows the node reference.
                if (PlotNodeInfo == null)
                {
                    NodeAddress = 0;
                    return;
                }

                NodeAddress = PlotNodeInfo.NodeAddress;
            }
        }

        /// <summary>
        /// Both defaults go through the property setters, so a new plot starts with no sensor, no
        /// node and NodeAddress 0.
        /// </summary>
        public PlotInformation(Int32 ArraySize)
        {
            ResizeArrays(ArraySize);

            //
            // Defaults
            this.SensorInfo = null;
            this.NodeInfo = null;
        }

        // Sets the size of the arrays
        public void ResizeArrays(Int32 ArraySize)
        {
            // Any size above zero allocates fresh zeroed arrays and drops the previous data. A
            // size of zero or less leaves both arrays null.
            if (ArraySize > 0)
            {
                this.XDataArray = new double[ArraySize];
                this.YDataArray = new double[ArraySize];
            }

            else
            {
                this.XDataArray = null;
                this.YDataArray = null;
            }
        }
    }

}
