using System;

namespace DataNet
{
    /// <summary>
    /// Base class that holds the name and identifier of a contact
    /// </summary>
    [Serializable]
    public class BaseContactInformation
    {
        public string Name;
        public int ContactID;

        private static Random IDGenerator = new Random();

        /// <summary>
        /// Default class constructor
        /// </summary>
        public BaseContactInformation()
        {
            GenerateNewID();
        }

        public void GenerateNewID()
        {
            while (ContactID == 0)
            {
                ContactID = IDGenerator.Next(1, Int32.MaxValue);
            }
        }
    }
}
