/*
 * Tests the temperature conversions in both directions, from numbers and from text, and that
 * GraphInformation keeps each plot's node address, sensor, scale, color and width along with the
 * minimum display range of the sensor's type.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace DataNet.Tests
{
    public class ConverterAndGraphTests
    {
        [Fact]
        public void TemperatureConvertsBothWaysFromNumbersAndText()
        {
            Assert.Equal(212.0, TemperatureConverter.CelsiusToFahrenheit(100.0));
            Assert.Equal(-40f, TemperatureConverter.FahrenheitToCelsius(-40f));
            // 37 °C gives 98.6 only up to rounding, so the comparison is to 10 decimal places; -40
            // is the point where both scales agree.
            Assert.Equal(98.6, TemperatureConverter.CelsiusToFahrenheit("37"), 10);
            Assert.Equal(0.0, TemperatureConverter.FahrenheitToCelsius("32"));
        }

        [Fact]
        public void GraphKeepsEachPlotWithTheMinimumRangeOfItsSensorType()
        {
            // Changes the system-wide entry for Frequency, so a plot on a Frequency sensor picks
            // up 0.5 as its minimum range.
            SensorInformation.GetSystemSensorInfo(SensorTypeEnum.Frequency).MinimumRangeToDisplay = 0.5;
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920) { NodeAddress = 42 };
            Node.SensorInfoList[2].SensorType = SensorTypeEnum.Frequency;
            PlotInformation Plot = new PlotInformation(10) { NodeInfo = Node, SensorInfo = Node.SensorInfoList[2], ScaleMinimum = -1, ScaleMaximum = 1, PlotColor = Color.Red, PlotWidth = 2 };

            BasePlotInformation Kept = Assert.Single(new GraphInformation("Frequency", new List<PlotInformation> { Plot }).GraphPlotInfoArray);

            Assert.Equal(new object[] { 42UL, Node.SensorInfoList[2], -1.0, 1.0, Color.Red, (short)2, 0.5 },
                new object[] { Kept.NodeAddress, Kept.PlotSensorInfo, Kept.ScaleMinimum, Kept.ScaleMaximum, Kept.PlotColor, Kept.PlotWidth, Kept.MinimumRangeToDisplay });

            // A sensor type the system does not know keeps the default range
            Assert.Equal(0, new PlotInformation(0) { SensorInfo = new SensorInformation(2) { SensorType = (SensorTypeEnum)200 } }.MinimumRangeToDisplay);
        }
    }
}
