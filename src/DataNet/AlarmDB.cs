/*
 * Holds one shared alarm database and persists it to a binary file in the user's application-data
 * folder. Loading replaces the shared instance and saving writes it back, each reporting success
 * as a boolean.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.XPath;

namespace DataNet
{
    [Serializable()]
    public class AlarmDB
    {
        [NonSerialized()]
        public static AlarmDB DataNetAlarmDB = new AlarmDB();
        public List<NodeAlarmInformation> NodeAlarmInfoArray = new List<NodeAlarmInformation>();

        /// <summary>
        /// Deserialization does not run field initializers, so a loaded database keeps its saved
        /// time.
        /// </summary>
        public DateTime LastCleanTime = DateTime.Now;

        [NonSerialized()]
        public static readonly string AlarmDBFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + "AlarmDB.dna";

        // Returns True if the save is successful and False if not
        public static bool SaveAlarmDB()
        {
            try
            {
                BinaryFormatter binFormat = new BinaryFormatter();
                // Serializing into memory first means a failure throws before FileMode.Create
                // truncates the existing file.
                MemoryStream mStream = new MemoryStream();
                binFormat.Serialize(mStream, AlarmDB.DataNetAlarmDB);
                using (Stream fStream = new FileStream(AlarmDBFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    mStream.WriteTo(fStream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static bool LoadAlarmDB(FileInfo FI)
        {
            // The reset comes before the try, so a failed read leaves an empty database rather
            // than the previous one.
            AlarmDB.DataNetAlarmDB = new AlarmDB();
            try
            {
                if (FI.Exists)
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Binder = new AuxiliaryLibrary.AllowAllAssemblyVersionsDeserializationBinder(System.Reflection.Assembly.GetExecutingAssembly(), "DataNet", "DataNet");

                    using (Stream fStream = FI.OpenRead())
                    {
                        AlarmDB.DataNetAlarmDB = (AlarmDB)binFormat.Deserialize(fStream);
                    }
                }

                // A missing file also returns true, leaving the empty database in place.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Failures here are silent and show only as an empty database.
        /// </summary>
        public static void LoadAlarmDB()
        {
            try
            {
                FileInfo FI = new FileInfo(AlarmDBFileName);
                LoadAlarmDB(FI);
            }
            catch (Exception)
            {
            }
        }
    }
}
