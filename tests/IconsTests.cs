/*
 * Tests the Common-layer parameter and entity types of several galnera kinds without their WPF
 * controls. A switch style and variable are built as the edit galnera compiles them, serialized to
 * JSON, read back and scaled to a run screen. Indicator mappings and input-box limit mappings
 * report their validation errors. Each parameter type round-trips through its Serialize and
 * DeSerialize XML, an assign parameter is cloned, and an image background's errors become
 * compilation log entries through GalneraBaseHelper. The constructor creates three TP_IN
 * variables, and Dispose releases the manager singleton again.
 */
using System;
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.PLVisualIcons.AssignControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.IndicatorControl.Common;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.PLVisualIcons.LineControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.NumericLabelControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.SwitchControl.Common;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EVRELIO.Tests
{
    // The edit and run galneras derive from WPF user controls, which don't load under Mono: these tests take
    // the kinds' Common layers and the entities the galneras hand their work to.
    [Collection("WELDATECApplicationSettings")]
    public class IconsTests : TemporaryRootTests
    {
        public IconsTests()
            : base("icons")
        {
            CopyShippedStylesheet();
            // Creates the project's variables that the parameters and validation below look up.
            WELDATECVariableManager.Instance.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 3 });
        }

        public override void Dispose()
        {
            // Releases the variables so the next class starts from its own counts.
            WELDATECVariableManager.Instance.Dispose();
            base.Dispose();
        }

        [Fact]
        public void SwitchCompiledStyleAndVariableReadBackInRunModeScaledToTheScreen()
        {
            // SwitchEditGalnera.GetCompiledStyleMapping/GetCompiledVariableMapping on a 1000 x 2000 project:
            // geometry as fractions, and no font unless both states are solid colour.
            var style = new SwitchControlSerializableStyle
            {
                FontMappingEntity = null,
                SwitchControlHeight = 50 / 1000.0,
                SwitchControlWidth = 200 / 2000.0,
                SwitchControlTop = 250 / 1000.0,
                SwitchControlLeft = 500 / 2000.0,
                SwitchControlAngle = 90
            };
            // An image fill on the on state is why the font is left null: only two solid-colour
            // states would carry one.
            style.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType = FillType.Image;
            style.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath = "on.png";
            // The switch's mapped variable is Sio_FLAG index 3, with captions for both states.
            var variable = new SwitchControlSerializableVariable { OnCaption = "ON", OffCaption = "OFF", SwitchType = SwitchType.TypeOne };
            variable.SwitchControlSerializableVariableMapping.VarClassType = ClassType.Sio_FLAG;
            variable.SwitchControlSerializableVariableMapping.VarIndex = 3;

            string styleJson = JsonConvert.SerializeObject(style);
            string variableJson = JsonConvert.SerializeObject(variable);
            // Height is written as the fraction 50 / 1000 = 0.05 under the key height.
            Assert.Equal(0.05, (double)JObject.Parse(styleJson)["height"]);
            // The null font mapping is left out of the JSON, so the key is absent rather than
            // holding null.
            Assert.Null(JObject.Parse(styleJson)["font"]);
            // The variable mapping is nested under variable, with its class written by name.
            Assert.Equal("Sio_FLAG", (string)JObject.Parse(variableJson)["variable"]["classType"]);

            // SwitchRunGalnera.SetDeserializedParameterToRunGalnera on a 500 x 1000 screen.
            var runStyle = (SwitchControlSerializableStyle)JsonConvert.DeserializeObject(styleJson, typeof(SwitchControlSerializableStyle));
            var runVariable = (SwitchControlSerializableVariable)JsonConvert.DeserializeObject(variableJson, typeof(SwitchControlSerializableVariable));
            var run = new SwitchControlParameter();
            // Scales the fractions to a screen 500 high and 1000 wide: height 0.05 × 500 = 25,
            // width 0.1 × 1000 = 100, top 0.25 × 500 = 125, left 0.25 × 1000 = 250. The angle of
            // 90 passes through unscaled, and the results land on run, not on the background
            // entity.
            run.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.SetHeightWidthLeftTopAngleToGalnera(500, 1000,
                runStyle.SwitchControlHeight, runStyle.SwitchControlWidth, runStyle.SwitchControlLeft, runStyle.SwitchControlTop, runStyle.SwitchControlAngle, run);

            Assert.Equal(new[] { 25.0, 100, 125, 250, 90 }, new[] { run.Height, run.Width, run.Top, run.Left, run.Angle });
            // The font key was absent, so Json.NET leaves the entity the constructor created in
            // place.
            Assert.NotNull(runStyle.FontMappingEntity);
            Assert.Equal(FillType.Image, runStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType);
            Assert.Equal("on.png", runStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath);
            Assert.Equal(3, runVariable.SwitchControlSerializableVariableMapping.VarIndex);
            Assert.Equal(SwitchType.TypeOne, runVariable.SwitchType);
            Assert.Equal("ON", runVariable.OnCaption);
            // No access flag was set on the edit side, so none comes back.
            Assert.Null(runVariable.SwitchControlSerializableAccess.AccessOnFlagType);
        }

        [Fact]
        public void IndicatorVariableIsRefusedUntilItNamesAProjectVariable()
        {
            // As the shell's main window does on start.
            GalneraValidationUtilityEditMode.Instance.GalneraValidationUtility = new GalneraValidationUtility();
            GalneraValidationUtilityEditMode.Instance.GalneraHelper = new GalneraHelper();
            var parameter = new IndicatorControlParameter();
            // Subscribes the parameter to its mappings' events before their validation state is
            // read.
            parameter.SubscribeEvents();
            var variable = parameter.VariableMappingEntity;

            // IndicatorUserControl.IsValid is this flag; Compile logs each message of the error collection.
            Assert.False(variable.IsValid);
            Assert.Equal(new[] { "UDNIndex" }, variable.VarMappingErroCollection.Keys);

            // Picks variable 2 by its user-defined name; choosing the pair also sets Index to 2
            // and clears the error.
            variable.UDNIndex = new KeyValuePair<int, string>(2, variable.UserDefinedNames[2]);
            Assert.True(variable.IsValid);
            Assert.Empty(variable.VarMappingErroCollection);
            Assert.Equal(2, variable.Index);
        }

        [Fact]
        public void ParametersComeBackUnchangedFromTheDesignerXml()
        {
            var sw = new SwitchControlParameter { Left = 12, Top = 34, SwitchType = SwitchType.TypeOne };
            sw.SwitchDefinitionMapping.SwitchType = SwitchType.TypeOne;
            sw.VariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
            sw.VariableMappingEntity.Index = 3;
            sw.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption = "ON";
            sw.FontMappingEntity.TextFontSize = 20;
            var indicator = new IndicatorControlParameter { Angle = 45 };
            indicator.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType = FillType.Image;
            var assign = new AssignParameter();
            assign.AssignMappingEntity.DirectValue = "7";
            var rectangle = new RectangleShapeParameter { Width = 321 };
            rectangle.BackgroundCommonEntities.BackgroundColor = "#FF102030";

            foreach (GalneraParameterBase parameter in new GalneraParameterBase[] { sw, indicator, assign, rectangle,
                new ImageParameter(), new LineParameter { Endy = 80 }, new NumericLabelParameter() })
            {
                // Serializes, deserializes and serializes again; the two texts must match, so any
                // field lost on reading changes the second text.
                string xml = parameter.Serialize();
                Assert.Equal(xml, ((GalneraParameterBase)parameter.DeSerialize(xml)).Serialize());
            }
            var readSwitch = (SwitchControlParameter)sw.DeSerialize(sw.Serialize());
            // Left 12 and Top 34 come back as doubles.
            Assert.Equal(new[] { 12.0, 34 }, new[] { readSwitch.Left, readSwitch.Top });
            Assert.Equal(SwitchType.TypeOne, readSwitch.SwitchDefinitionMapping.SwitchType);
            Assert.Equal(3, readSwitch.VariableMappingEntity.Index);
            Assert.Equal("ON", readSwitch.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption);
            Assert.Equal(20, readSwitch.FontMappingEntity.TextFontSize);

            // The input box re-balances its layout on reading; its definition comes back as written.
            var inputBox = new InputBoxParameter();
            inputBox.DefinitionMapping.Caption = "Speed";
            inputBox.DefinitionMapping.Unit = "mm/s";
            // Only the definition is compared, since the layout fields change on reading.
            var readInputBox = (InputBoxParameter)inputBox.DeSerialize(inputBox.Serialize());
            Assert.Equal("Speed", readInputBox.DefinitionMapping.Caption);
            Assert.Equal("mm/s", readInputBox.DefinitionMapping.Unit);
        }

        [Fact]
        public void ACopiedAssignKeepsItsDirectValue()
        {
            // As the shell's main window does on start; copy and paste of a galnera clones its parameter.
            GalneraValidationUtilityEditMode.Instance.GalneraValidationUtility = new GalneraValidationUtility();
            GalneraValidationUtilityEditMode.Instance.GalneraHelper = new GalneraHelper();
            var assign = new AssignParameter();
            assign.AssignMappingEntity.VarTypes = VariableTypes.DirectValue;
            assign.AssignMappingEntity.DirectValue = "7";

            // Clones the parameter the way paste does, and the copy must keep the direct-value
            // kind and the value.
            var copy = (AssignParameter)assign.Clone();
            Assert.Equal(VariableTypes.DirectValue, copy.AssignMappingEntity.VarTypes);
            Assert.Equal("7", copy.AssignMappingEntity.DirectValue);
            // Changing the copy's access mapping leaves the original at Sio_FLAG, so the clone
            // does not share that entity.
            copy.AccessMappingEntity.VariableMappingEntity.VariableClassType = ClassType.TP_IN;
            Assert.Equal(ClassType.Sio_FLAG, assign.AccessMappingEntity.VariableMappingEntity.VariableClassType);
        }

        [Fact]
        public void AVariableLimitWithAPositionPassesValidation()
        {
            // The input box's validation limits are CommonVarMappingEntity values; WPF asks each for its error.
            var limit = new CommonVarMappingEntity { ValuesType = ValuesType.VariableValue, Index = 1, VarPosition = 3 };
            // The indexer takes a property name and returns its error text; null means VarPosition
            // has no error.
            Assert.Null(limit["VarPosition"]);
        }

        [Fact]
        public void AnImageRefusedByCompileNamesItsReasonInTheCompilationLog()
        {
            // ImageUserControl.Compile, through GalneraControlIfFaceBase, hands these entries to IfFaceCompilationLog.
            BackgroundMappingEntity background = new ImageParameter().BackgroundCommonEntities;
            // An image fill with no file name set.
            background.FillType = FillType.Image;
            Assert.False(background.IsValid);

            var helper = new GalneraBaseHelper { GalneraName = "GALNERA_Image", ScreenId = 4, ScreenElementId = 9, LayerIndex = 1 };
            // Turns each collected error into one log entry stamped with the helper's galnera
            // name, screen, element and layer.
            IfFaceCompilationLogEntry error = Assert.Single(helper.GetCompilationErrors(background.BackgroundErroCollection));
            // The message is the error key itself; the screen and element ids come back as long
            // and the layer as int.
            Assert.Equal(new object[] { "FILENAMECANNOTEMPTY", "GALNERA_Image", 4L, 9L, 1 },
                new object[] { error.Message, error.GalneraName, error.ScreenId, error.ScreenElementId, error.LayerId });
            // The call emptied the error collection, so the same errors are not logged twice.
            Assert.Empty(background.BackgroundErroCollection);
        }
    }
}
