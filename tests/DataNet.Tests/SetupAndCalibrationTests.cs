/*
 * Checks three behaviours: when a SensorSetupInformation snapshot still matches a live
 * SensorInformation, that it converts value for value to the DataNetBase form, and how
 * CalibrationParameters starts, copies and converts. Each test builds its own objects, so the
 * tests share no state.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace DataNet.Tests
{
    public class SetupAndCalibrationTests
    {
        [Fact]
        public void SameSetupInfoTellsStateChangesAndIgnoresWhatIsOff()
        {
            SensorInformation Sensor = new SensorInformation(2) { SensorType = SensorTypeEnum.TCJ, ActiveSensor = true, HighAlarmValue = 30 };
            SensorSetupInformation Setup = new SensorSetupInformation(Sensor);
            Assert.True(Setup.SameSetupInfo(Sensor));

            // The high alarm is off, and the sensor is not user defined
            Sensor.HighAlarmValue = 40;
            Sensor.StartValue = 5;
            Assert.True(Setup.SameSetupInfo(Sensor));

            // Turning the sensor off must count as a change, unlike the alarm and start values
            // above.
            Sensor.ActiveSensor = false;
            Assert.False(Setup.SameSetupInfo(Sensor));

            Sensor.UserDefinedSensor = true;
            // The snapshot is rebuilt after UserDefinedSensor is set, so the defined values become
            // part of what is compared.
            Setup = new SensorSetupInformation(Sensor);
            Sensor.DefinedFirstValue = 7;
            Assert.False(Setup.SameSetupInfo(Sensor));
        }

        [Fact]
        public void SetupConvertsToDataNetBaseFormWithEveryValue()
        {
            SensorSetupInformation Setup = new SensorSetupInformation(new SensorInformation(4)
            {
                SensorName = "Oven", SensorUnit = "C", SensorType = SensorTypeEnum.TCK, ActiveSensor = true, HighAlarmValue = 300, ActiveLowWarning = true,
                StepValue = 0.1f, DefinedSensorDecimalPointLocation = 1, DefinedSecondValue = 9
            });

            // Convert.ChangeType only works here if SensorSetupInformation implements
            // IConvertible.
            DataNetBase.SensorSetupInformation BaseSetup = (DataNetBase.SensorSetupInformation)System.Convert.ChangeType(Setup, typeof(DataNetBase.SensorSetupInformation));

            FieldInfo[] BaseFields = typeof(DataNetBase.SensorSetupInformation).GetFields();
            // Fixing the count at 20 makes this test fail when a field is added to the base form.
            Assert.Equal(20, BaseFields.Length);
            // Each base field is looked up by name on the derived type, so a renamed field fails
            // here.
            Assert.All(BaseFields, Field => Assert.Equal(typeof(SensorSetupInformation).GetField(Field.Name).GetValue(Setup), Field.GetValue(BaseSetup)));
        }

        [Fact]
        public void CalibrationDefaultsCopyAndConversion()
        {
            CalibrationParameters Calibration = new CalibrationParameters();
            Assert.Equal(Enumerable.Repeat(CalibrationParameters.FactorMultiplier, 11), Calibration.FactorArray);
            Assert.Equal(Enumerable.Repeat((short)0, 11), Calibration.ZeroArray);

            Calibration.ZeroArray[3] = -5;
            // The copy must keep ZeroArray[3] = -5 but own its arrays, so changing
            // Copy.FactorArray[0] leaves Calibration.FactorArray[0] at FactorMultiplier.
            CalibrationParameters Copy = Calibration.GetCopy();
            Copy.FactorArray[0] = 1;
            Assert.Equal(-5, Copy.ZeroArray[3]);
            Assert.Equal(CalibrationParameters.FactorMultiplier, Calibration.FactorArray[0]);

            // The implicit conversion must carry both arrays across unchanged.
            DataNetBase.CalibrationParameters BaseCalibration = Copy;
            Assert.Equal(Copy.FactorArray, BaseCalibration.FactorArray);
            Assert.Equal(Copy.ZeroArray, BaseCalibration.ZeroArray);
        }
    }
}
