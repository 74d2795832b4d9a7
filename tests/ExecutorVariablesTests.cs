/*
 * Tests the executor's variable manager against variable files written into a temporary root. The
 * constructor writes a JSON collection holding indexes 1 and 33 for each ClassType name before
 * MassVariable, then calls Init so each test starts from those files. The tests read variables
 * back by class and index and watch a value-change event. They also send write requests under two
 * execution modes, restore a value from the backup after a fresh Init, and load a message
 * collection whose watched input reaches the message manager's handler. The manager and the
 * application settings are singletons, so the constructor re-runs Init and Dispose clears the
 * execution mode.
 */
using System;
using System.IO;
using System.Linq;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ExecutorMessageEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Serializer;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so the tests that share these
    /// singleton settings never run in parallel.
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class ExecutorVariablesTests : TemporaryRootTests
    {
        /// <summary>
        /// The manager is a process-wide singleton whose variables outlive each test, which is why
        /// every constructor re-runs Init.
        /// </summary>
        readonly WELDATECVariableManager _manager = WELDATECVariableManager.Instance;

        public ExecutorVariablesTests()
            : base("executor")
        {
            // Every class holds variables 1 and 33 (33 lies on the second 32-variable page).
            foreach (string name in Enum.GetNames(typeof(ClassType)).TakeWhile(n => n != nameof(ClassType.MassVariable)))
            {
                // Looks up a static, parameterless Get<name>FilePath method by reflection; a
                // ClassType name before MassVariable with no such method makes GetMethod return
                // null and Invoke throw NullReferenceException.
                string file = (string)typeof(ExecutorFilePathBuilder).GetMethod("Get" + name + "FilePath").Invoke(null, null);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // For TP_INT the file holds a TP_INTCollection object keyed "1" and "33", with the
                // names TP_INT_first and TP_INT_second.
                File.WriteAllText(file, "{\"" + name + "Collection\":{" +
                    "\"1\":{\"WELDATECVariableIndex\":1,\"WELDATECUserDefinedName\":\"" + name + "_first\"}," +
                    "\"33\":{\"WELDATECVariableIndex\":33,\"WELDATECUserDefinedName\":\"" + name + "_second\"}}}");
            }
            // Init must come after every file is written, since it loads the variables from them.
            _manager.Init();
        }

        public override void Dispose()
        {
            // Clears the mode the write-request test sets, so later tests in the shared collection
            // start without it.
            ExecutorApplicationSettings.Instance.ExecutionMode = null;
            base.Dispose();
        }

        [Fact]
        public void InitLoadsTheVariableFilesAndSetValueRaisesTheChange()
        {
            VariableMonitorInfo variable = _manager.GetVariableBaseonClassAndIndex(nameof(ClassType.Sio_MATCH_NO), 33);
            Assert.Equal("Sio_MATCH_NO_second", variable.UserDefinedName);
            // Counts every ClassType name whose index 1 resolves; the expected 17 rests on the
            // files the constructor wrote.
            Assert.Equal(17, Enum.GetNames(typeof(ClassType)).Count(n => _manager.GetVariableBaseonClassAndIndex(n, 1) != null));
            // Only indexes 1 and 33 were written, so index 2 has no variable and the lookup gives
            // null.
            Assert.Null(_manager.GetVariableBaseonClassAndIndex(nameof(ClassType.TP_INT), 2));

            string raised = null;
            // The handler reads the value from the sender, so it sees the value as the manager
            // stored it.
            variable.SubscribeValueChangedEvent((sender, e) => raised = ((VariableMonitorInfo)sender).Value);
            _manager.SetValue(nameof(ClassType.Sio_MATCH_NO), 33, "0042");

            // "0042" was written, yet the event carries "42": the leading zeros are gone by the
            // time the value is raised.
            Assert.Equal("42", raised);
            var mapping = new VariableMappingEntity { VariableClassType = ClassType.Sio_MATCH_NO, Index = 33 };
            // Resolves the variable through the mapping's class and index and returns the same
            // stored "42".
            Assert.Equal("42", _manager.GetValueOfVariable(mapping));
        }

        [Fact]
        public void WriteRequestIsStoredInStandaloneModeElseFlaggedAndBackedUp()
        {
            ExecutorApplicationSettings.Instance.ExecutionMode = ExecutionMode.STANDALONE;
            // In STANDALONE mode, "0012" is stored straight away as "12" and the change flag stays
            // 0.
            _manager.ValueUpdateRequestEventHandler(nameof(ClassType.TP_INT), 1, "0012", false);
            Assert.Equal("12", _manager.GetVariableValueBaseonClassAndIndex(nameof(ClassType.TP_INT), 1));
            Assert.Equal(0, _manager.TP_INT_ValueChangeFlag);

            // ExecutionMode takes a string, so any value other than STANDALONE sends the request
            // down the flagged path.
            ExecutorApplicationSettings.Instance.ExecutionMode = "CONTROLLER";
            // Zeroes the flag so the check below sees only this request's effect.
            _manager.TP_INT_ValueChangeFlag = 0;
            _manager.ValueUpdateRequestEventHandler(nameof(ClassType.TP_INT), 33, "7", true);
            Assert.Equal("7", _manager.GetVariableValueBaseonClassAndIndex(nameof(ClassType.TP_INT), 33));
            // The expected 2 goes with the write to index 33, the variable on the second page.
            Assert.Equal(2, _manager.TP_INT_ValueChangeFlag);

            // A fresh Init reloads the JSON files, which carry no values, so the "7" written above
            // is gone.
            _manager.Init();
            Assert.Empty(_manager.GetVariableValueBaseonClassAndIndex(nameof(ClassType.TP_INT), 33));
            // The backup made by the flagged request restores "7".
            _manager.LoadWELDATECBackupVariables();
            Assert.Equal("7", _manager.GetVariableValueBaseonClassAndIndex(nameof(ClassType.TP_INT), 33));
        }

        [Fact]
        public void MessageCollectionIsLoadedAndAWatchedInputTurningTrueShowsItsMessage()
        {
            // _root is the temporary directory the base class made for this class.
            string languageFile = Path.Combine(_root, "Strings.xml");
            // TimeInterval in the text is a placeholder; the loaded communication error replaces
            // it with 5.
            File.WriteAllText(languageFile, "<AppDataSettings><Setting Key='CommErrorMessage' Value='No answer for TimeInterval s' /></AppDataSettings>");
            // Set before the load, since the load builds the communication error message from this
            // resource.
            LocalizationManager.ResourceFile = languageFile;
            var messages = new ExecutorMessageCollection();
            messages.Messages.Add(new ExecutorMessageEntity { Title = "Door", Message = "Door open", Level = MessageLevel.Critical, VariableClassType = ClassType.Sio_INPUT, Index = 33 });
            // Writes one message watching Sio_INPUT 33 to the path the message manager loads from.
            WELDATECSerializer.Serialize(messages, ExecutorFilePathBuilder.GetMessageCollectionFileName());

            MessageManager.Instance.LoadMessageCollection();

            Assert.Equal("Door open", MessageManager.Instance.MessageCollection.Messages.Single(m => m.Index == 33).Message);
            Assert.Equal("No answer for 5 s", MessageManager.Instance.CommunicationErrorEntity.Message);
            // The load yields six entries, five more than the one written, so this count changes
            // if the loader's own entries change.
            Assert.Equal(6, MessageManager.Instance.MessageCollection.Messages.Count);
            // Inputs no message watches, and a watched input turning false, show nothing.
            _manager.SetValue(nameof(ClassType.Sio_INPUT), 1, "true");
            // Writes false to the watched input, which raises nothing.
            _manager.SetValue(nameof(ClassType.Sio_INPUT), 33, "false");
            // The controller's heartbeat writes "true": the message manager's handler calls ShowMessageBoxForError, which
            // goes through the WPF application dispatcher that Mono lacks, so the call fails to load the WPF assembly.
            var shown = Assert.Throws<FileNotFoundException>(() => _manager.SetValue(nameof(ClassType.Sio_INPUT), 33, "true"));
            // The missing file is the WPF assembly, which shows that the "true" write reached a
            // message box call.
            Assert.StartsWith("PresentationFramework", shown.FileName);
            // The stack trace names the message manager's property-changed handler, so the failure
            // came through the manager's watch and not elsewhere.
            Assert.Contains("MessageManager.ExecutoreMessageManager_PropertyChanged", shown.StackTrace);
        }
    }
}
