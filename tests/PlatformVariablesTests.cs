using System;
using System.IO;
using System.Linq;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Alarm;
using EVRELIO.WELDATEC.BririRio.Entities.PL.BackupVariables;
using EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities;
using EVRELIO.WELDATEC.BririRio.Entities.PL.DefaultAlarmConfig;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Languages;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class PlatformVariablesTests : TemporaryRootTests
    {
        public PlatformVariablesTests()
            : base("variables")
        {
            CopyShippedStylesheet();
        }

        public override void Dispose()
        {
            WELDATECVariableManager.Instance.Dispose();
            base.Dispose();
        }

        [Fact]
        public void CreatedVariablesGrowTrimAndComeBackFromTheProjectFiles()
        {
            var manager = WELDATECVariableManager.Instance;
            manager.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 5, TP_INT = 3, Sio_SERIAL = 6, Sio_SERIAL_SIZE = 20 });
            manager.CreateTPINVariables(8);
            manager.CreateSioSERIALVariables(4, 99);
            manager.SaveWELDATECVariables(42);

            manager.Dispose();
            manager = WELDATECVariableManager.Instance;
            manager.LoadWELDATECVariables(42);

            Assert.Equal(Enumerable.Range(1, 8), manager.TP_IN.BooleanVariableCollection.Select(v => v.GenericName));
            Assert.Equal("gms030_lbl_x7", manager.TP_IN.BooleanVariableCollection[6].UserDefinedName);
            Assert.Equal(3, manager.TP_INT.IntegerVariableCollection.Count);
            Assert.Equal(new[] { 1, 2, 3, 4 }, manager.Sio_SERIAL.StringVariableCollection.Select(v => v.GenericName));
            Assert.All(manager.Sio_SERIAL.StringVariableCollection, v => Assert.Equal(20, v.Size));
            Assert.Empty(manager.Sio_MATCH_NO.StringVariableCollection);
            var summary = (BooleanVariablesBL)WELDATECSerializer.DeSerialize(typeof(BooleanVariablesBL), WELDATECApplicationSettings.GetBLTPINVariablesFileName("42"));
            Assert.Equal(8, summary.TotalVariableCount);
        }

        [Fact]
        public void ProjectWithoutFilesLoadsEmptySets()
        {
            var manager = WELDATECVariableManager.Instance;
            manager.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 2 });
            manager.LoadWELDATECVariables(7);

            Assert.Empty(manager.TP_IN.BooleanVariableCollection);
            Assert.Empty(manager.Sio_BARCODE_MASTER.StringVariableCollection);
        }

        [Fact]
        public void EntitiesComeBackFromXmlFiles()
        {
            string file = Path.Combine(_root, "entity.xml");
            T RoundTrip<T>(T entity)
            {
                WELDATECSerializer.Serialize(entity, file);
                return (T)WELDATECSerializer.DeSerialize(typeof(T), file);
            }

            var count = RoundTrip(new DefaultVariableCount { TP_DECIMAL = 4, TP_DECIMAL_SIZE = 10, Sio_MATCH_NO_SIZE = 3 });
            Assert.Equal(new[] { 4, 10, 3 }, new[] { count.TP_DECIMAL, count.TP_DECIMAL_SIZE, count.Sio_MATCH_NO_SIZE });

            var languages = new WELDATECLanguages();
            languages.Languages.Add(new Language { Name = "English", Culture = "en-US" });
            languages.Languages.Add(new Language { Name = "Deutsch", Culture = "de-DE" });
            Assert.Equal(new[] { "en-US", "de-DE" }, RoundTrip(languages).Languages.Select(l => l.Culture));

            var alarms = new DefaultAlarms();
            alarms.MasterAlarms.Add(3, new Alarm { Id = 3, Name = "Overheat", Severity = AlarmSeverity.Critical, IsConfigurable = true });
            alarms.CanOpenAlarms.Add(9, new Alarm { Id = 9, Message = "Bus off" });
            var readAlarms = RoundTrip(alarms);
            Assert.Equal(AlarmSeverity.Critical, readAlarms.MasterAlarms[3].Severity);
            Assert.True(readAlarms.MasterAlarms[3].IsConfigurable);
            Assert.Equal("Bus off", readAlarms.CanOpenAlarms[9].Message);
            Assert.Empty(readAlarms.EtherCATAlarms);

            var log = new AlarmDataLog();
            log.AlarmDataLogs.Add(new AlarmDataBase { Id = 1, Name = "Overheat", Time = "10:00", LocalizedSeverity = "Critical" });
            Assert.Equal("Critical", RoundTrip(log).AlarmDataLogs.Single().LocalizedSeverity);

            var backup = new WELDATECBackupVariables();
            backup.TP_IN_VariableCollection.TP_IN_VariableCollection.Add(new TP_IN_Variable { GenericName = 2, Value = "1" });
            backup.TP_BARCODE_VariableCollection.TP_BARCODE_VariableCollection.Add(new TP_BARCODE_Variable { GenericName = 5, Value = "AB12" });
            var readBackup = RoundTrip(backup);
            Assert.Equal("1", readBackup.TP_IN_VariableCollection.TP_IN_VariableCollection.Single().Value);
            Assert.Equal(5, readBackup.TP_BARCODE_VariableCollection.TP_BARCODE_VariableCollection.Single().GenericName);
        }
    }
}
