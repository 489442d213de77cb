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

        public DateTime LastCleanTime = DateTime.Now;

        [NonSerialized()]
        public static readonly string AlarmDBFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + "AlarmDB.dna";

        public static void SaveAlarmDB()
        {
            try
            {
                BinaryFormatter binFormat = new BinaryFormatter();
                Stream fStream = new FileStream(AlarmDBFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                binFormat.Serialize(fStream, AlarmDB.DataNetAlarmDB);
                fStream.Close();
            }
            catch (Exception)
            {
            }
        }


        public static bool LoadAlarmDB(FileInfo FI)
        {
            AlarmDB.DataNetAlarmDB = new AlarmDB();
            try
            {
                if (FI.Exists)
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Binder = new AuxiliaryLibrary.AllowAllAssemblyVersionsDeserializationBinder(System.Reflection.Assembly.GetExecutingAssembly(), "DataNet", "DataNet");

                    Stream fStream = FI.OpenRead();
                    AlarmDB.DataNetAlarmDB = (AlarmDB)binFormat.Deserialize(fStream);
                    fStream.Close();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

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
