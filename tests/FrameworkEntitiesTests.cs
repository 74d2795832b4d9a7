/*
 * Tests framework entities against a variable manager created with three TP_IN and two Sio_TIMER
 * variables. The edit-mode validation singleton checks generic inputs, patterns and indexes
 * against those counts. The screen-compilation entities are serialized with Newtonsoft.Json so
 * their JSON property names can be checked. UsedVariables copies the manager's variables into
 * per-class collections, whose keys and user-defined names are compared with the manager's.
 * Dispose releases the manager singleton so the next class creates its own variables.
 */
using System;
using System.IO;
using System.Linq;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ScreenCompilation;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// Shares the collection of the other classes that touch the WELDATEC singletons, so none of
    /// them runs in parallel with these tests.
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class FrameworkEntitiesTests : TemporaryRootTests
    {
        public FrameworkEntitiesTests()
            : base("framework")
        {
            CopyShippedStylesheet();
            // These counts drive the assertions below: TP_IN indexes 1 to 3, Sio_TIMER indexes 1
            // and 2, and no Sio_FLAG variables.
            WELDATECVariableManager.Instance.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 3, Sio_TIMER = 2 });
        }

        public override void Dispose()
        {
            // Releases the singleton's variables so the next class starts from its own counts.
            WELDATECVariableManager.Instance.Dispose();
            base.Dispose();
        }

        [Fact]
        public void EditModeValidationFollowsTheConstantsPatternsAndTheProjectVariables()
        {
            // As the shell's main window does on start.
            var editMode = GalneraValidationUtilityEditMode.Instance;
            // Both helpers must be set before any validation call below, since the edit-mode
            // singleton works through them.
            editMode.GalneraValidationUtility = new GalneraValidationUtility();
            editMode.GalneraHelper = new GalneraHelper();

            // "#12" matches the single generic input pattern; "#07", with its leading zero, does
            // not.
            Assert.Equal(CompilationStatusInfo.SUCCESS, editMode.ValidateRegex("#12", GalneraConstants.REGEX_SINGLE_GENERIC_INPUT).Status);
            Assert.Equal(CompilationStatusInfo.FAILED, editMode.ValidateRegex("#07", GalneraConstants.REGEX_SINGLE_GENERIC_INPUT).Status);
            // A null text gives a FAILED status and does not throw.
            Assert.Equal(CompilationStatusInfo.FAILED, editMode.ValidateRegex(null, GalneraConstants.REGEX_ASCIIHEX).Status);

            // "!#3" and "-2!" are accepted for TP_IN, while "#3x", with a trailing character, is
            // refused.
            Assert.True(editMode.IsValidInput(ClassType.TP_IN, "!#3"));
            Assert.True(editMode.IsValidInput(ClassType.TP_IN, "-2!"));
            Assert.False(editMode.IsValidInput(ClassType.TP_IN, "#3x"));
            // With no class type the input is refused, whatever the text.
            Assert.False(editMode.IsValidInput(null, "#5"));

            // Index 3 is the last of the three TP_IN variables; 4 lies past the count.
            Assert.Equal(CompilationStatusInfo.SUCCESS, editMode.ValidateVariableGenericInput(ClassType.TP_IN, 3).Status);
            Assert.Equal(CompilationStatusInfo.FAILED, editMode.ValidateVariableGenericInput(ClassType.TP_IN, 4).Status);
            // Index 0 fails even though Sio_TIMER variables exist, because they are numbered from
            // 1.
            Assert.Equal(CompilationStatusInfo.FAILED, editMode.ValidateVariableGenericInput(ClassType.Sio_TIMER, 0).Status);
            // The names are keyed by variable index, 1 and 2 for the two timers.
            Assert.Equal(new[] { 1, 2 }, editMode.GetUserDefinedNames(ClassType.Sio_TIMER).Keys);
        }

        [Fact]
        public void CompiledScreenJsonKeepsTheRunModeNamesAndUsedVariablesComeFromTheVariableManager()
        {
            var style = new StyleMappingJSON { ProjectHeight = 1080, ProjectWidth = 1920 };
            style.StyleMappingCollection[11] = "{\"font\":1}";
            string styleText = JsonConvert.SerializeObject(style);
            // ProjectHeight is written under the camel-case key projectHeight.
            Assert.Equal(1080, (double)JObject.Parse(styleText)["projectHeight"]);
            // The style entry goes out and comes back as the same raw string under key 11.
            Assert.Equal("{\"font\":1}", JsonConvert.DeserializeObject<StyleMappingJSON>(styleText).StyleMappingCollection[11]);

            var variables = new VariableMappingJSON();
            variables.VariableMappingCollection[11] = "TP_IN#2";
            // The collection is written under varMapping, keyed by element id, with the value in
            // the form class#index.
            Assert.Equal("{\"varMapping\":{\"11\":\"TP_IN#2\"}}", JsonConvert.SerializeObject(variables));

            var layer = new SerializableCompilationLayer();
            layer.ControlsDisplaySequence.Add(new SerializableDisplaySeqEntity { GalneraName = "InputBox", ScreenElementID = "11" });
            // GalneraName is written as type and ScreenElementID as controlID.
            Assert.Equal("{\"ControlsDisplaySequence\":[{\"type\":\"InputBox\",\"controlID\":\"11\"}]}", JsonConvert.SerializeObject(layer));

            var used = new UsedVariables();
            // Fills the per-class collections from the manager singleton's current variables.
            used.UpdateUsedVariablesfromWELDATECVariables();
            string tpIn = JsonConvert.SerializeObject(used.UsedTP_IN);
            Assert.Contains("\"WELDATECVariableClassType\":\"TP_IN\"", tpIn);
            var read = (TP_IN)JsonConvert.DeserializeObject(tpIn, typeof(TP_IN));
            // The three TP_IN variables come back keyed and indexed 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, read.TP_INCollection.Values.Select(v => v.WELDATECVariableIndex));
            // Entry [1] of the manager's collection pairs with key 2 here: the manager's
            // collection is indexed by position, while the read collection is keyed by variable
            // index.
            Assert.Equal(WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection[1].UserDefinedName, read.TP_INCollection[2].WELDATECUserDefinedName);
            Assert.Equal(new[] { 1, 2 }, used.UsedSio_TIMER.Sio_TIMERCollection.Keys);
            // No Sio_FLAG count was given, so its collection is empty.
            Assert.Empty(used.UsedSio_FLAG.Sio_FLAGCollection);
        }
    }
}
