/*
 * Keeps the setup history of a node and of one of its sensors as lists, and UpdateSetupList on
 * either one merges another list into it through DailyListUpdater.Update, matching items by setup
 * time.
 */
using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// The setup history of a node
    /// </summary>
    [Serializable]
    public class NodeSetupInformationListWrapper
    {
        public List<BasicSetupInformation> NodeSetupInfoList = new List<BasicSetupInformation>();

        public void UpdateSetupList(List<BasicSetupInformation> SetupList, DateTime DateOfTheDay)
        {
            // With null as the comparer the setup time alone decides identity, so a setup whose
            // SetupTime is already listed is skipped even if its other fields differ;
            // DateTime.MinValue as the day takes setups of every day, and a null SetupList adds
            // nothing.
            DailyListUpdater.Update(NodeSetupInfoList, SetupList, DateOfTheDay, delegate(BasicSetupInformation SetupInfo) { return SetupInfo.SetupTime; }, null);
        }
    }

    /// <summary>
    /// The setup history of one sensor of a node
    /// </summary>
    [Serializable]
    public class SensorSetupInformationListWrapper
    {
        public List<SensorSetupInformation> SensorSetupInfoList = new List<SensorSetupInformation>();

        public void UpdateSetupList(List<SensorSetupInformation> SetupList, DateTime DateOfTheDay)
        {
            DailyListUpdater.Update(SensorSetupInfoList, SetupList, DateOfTheDay, delegate(SensorSetupInformation SetupInfo) { return SetupInfo.SetupTime; }, null);
        }
    }
}
