/*
 * Tests how CommandParameters builds a command from a node. The logger setup form picks its op
 * code by node type and packs the node's flags into a mode byte. The sensor setup form keeps its
 * own copy of the sensor and an external index, and the copy constructor keeps the node but
 * duplicates the sensor and its sample list.
 */
using System;
using Xunit;

namespace DataNet.Tests
{
    public class CommandParametersTests
    {
        [Fact]
        public void LoggerSetupCommandTakesOpCodeModeAndInternalSensors()
        {
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920) { StatusRun = true, Input1AsNTCForCalibrationMode = true, SoundAlarmOnWarning = true };
            Node.SensorInfoList[0].ActiveSensor = true;
            Node.SensorInfoList[0].ActiveHighAlarm = true;
            Node.SensorInfoList[0].HighAlarmValue = 30;
            Node.SensorInfoList[1].LowAlarmValue = 20;

            CommandParameters Command = new CommandParameters(Node);

            Assert.Equal(OpCodeEnum.SetupZigBeeDataLogger, Command.CommandOpCode);
            // The expected mode byte is the OR of the Run, NTC calibration and sound-on-warning
            // flags set on the node, plus Fahrenheit, though the node sets no temperature unit.
            Assert.Equal((byte)(DataLoggerModeEnum.Fahrenheit | DataLoggerModeEnum.Run | DataLoggerModeEnum.Input1AsNTCForCalibration | DataLoggerModeEnum.SoundAlarmOnWarning), Command.DataLoggerMode);
            // Sensors 0 and 1 feed the internal temperature and humidity fields: the active sensor
            // 0 gives the on-send-data state and its high alarm, while the inactive sensor 1 gives
            // the off state but still passes on its low alarm value.
            Assert.Equal(InternalTemperatureStateEnum.InternalTemperatureOnSendData, Command.InternalTemperatureState);
            Assert.True(Command.InternalTemperatureActiveHighAlarm);
            Assert.Equal(30f, Command.InternalTemperatureHighAlarmValue);
            Assert.Equal(InternalHumidityStateEnum.InternalHumidityOff, Command.InternalHumidityState);
            Assert.Equal(20f, Command.InternalHumidityLowAlarmValue);

            CommandParameters MiniCommand = new CommandParameters(new NodeInformation(NodeTypeEnum.DNL810) { ShowTemperatureInCelsius = true });
            Assert.Equal(OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup, MiniCommand.CommandOpCode);
            // Pins the enum's numeric value, so renumbering the op codes breaks this test.
            Assert.Equal(0xB1, (byte)MiniCommand.CommandOpCode);
            Assert.Equal(0, MiniCommand.DataLoggerMode);
            Assert.Equal(OpCodeEnum.MiniDataNetTemperatureSensorSetup, new CommandParameters(new NodeInformation(NodeTypeEnum.DNL801)).CommandOpCode);
        }

        [Fact]
        public void SensorSetupCommandTakesExternalIndexOpCodeAndItsOwnCopyOfTheSensor()
        {
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920);
            SensorInformation External = Node.SensorInfoList[3];
            External.SensorType = SensorTypeEnum.TCK;
            External.SensorName = "Oven";
            External.HighAlarmValue = 300;

            CommandParameters Command = new CommandParameters(Node, External);

            Assert.Equal(OpCodeEnum.SetupZigBeeDataLoggerSensor, Command.CommandOpCode);
            // List position 3 gives external index 1 and position 0 gives index 3; these two pairs
            // are the mapping the test fixes.
            Assert.Equal(1, Command.ExternalSensorIndex);
            // The command holds a copy of the sensor, so the asserts compare type, name and alarm
            // value instead of identity.
            Assert.NotSame(External, Command.SensorInfo);
            Assert.Equal(new object[] { SensorTypeEnum.TCK, "Oven", 300f }, new object[] { Command.SensorInfo.SensorType, Command.SensorInfo.SensorName, Command.SensorInfo.HighAlarmValue });
            Assert.Equal(3, new CommandParameters(Node, Node.SensorInfoList[0]).ExternalSensorIndex);
            Assert.Equal(OpCodeEnum.MiniDataNetExternalSensorSensorSetup, new CommandParameters(new NodeInformation(NodeTypeEnum.DNL804), External).CommandOpCode);

            Command.SensorInfo.SampleTimeArray.Add(DateTime.Now);
            Command.MemoryAddress = 0x100;
            Command.MessageSequence = 7;
            Command.RunAfterReset = true;
            // The copy shares NodeInfo with the source command but gets a new sensor whose sample
            // time list is a separate list with equal content, so editing one command's samples
            // leaves the other's alone.
            CommandParameters Copy = new CommandParameters(Command);
            Assert.Same(Node, Copy.NodeInfo);
            Assert.Equal(new object[] { 0x100, (byte)7, true }, new object[] { Copy.MemoryAddress, Copy.MessageSequence, Copy.RunAfterReset });
            Assert.NotSame(Command.SensorInfo, Copy.SensorInfo);
            Assert.NotSame(Command.SensorInfo.SampleTimeArray, Copy.SensorInfo.SampleTimeArray);
            Assert.Equal(Command.SensorInfo.SampleTimeArray, Copy.SensorInfo.SampleTimeArray);
            Assert.Equal(new object[] { SensorTypeEnum.TCK, "Oven", 300f }, new object[] { Copy.SensorInfo.SensorType, Copy.SensorInfo.SensorName, Copy.SensorInfo.HighAlarmValue });
        }
    }
}
