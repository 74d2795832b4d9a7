/*
 * Edit-mode contract for a galnera placed on a screen. It covers selection and selection
 * reference, cut state, position, size, angle and tab order, parameter strings, and compilation.
 * Its getters feed the serialization types in this assembly. Screen element ID, name and code go
 * into SerializableDisplaySeqEntity. The ID and the project height and width go into
 * StyleMappingJSON, and the ID goes into VariableMappingJSON.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
    using System.Windows.Controls;

    public interface IEditGalnera : IGalnera
    {
        void CloneResources();
        IEditGalnera CloneGalnera();

        bool Compile(object screen, bool generateErrorLog, bool populateGalneraLookupTable);
        void CutGalnera();
        void DeselectAsSelectionReference();
        void DeSelectGalnera();

        GalneraEditStates GetGalneraEditState();

        bool IsCut();
        void ResetCutGalnera();
        void SelectGalnera();
        void SetAsSelectionReference();
        void SetShouldShowTabIndex(bool showTabIndex);
        void SetGalneraAngle(double angle);

        void SetGalneraParameterString(string parameterString);
        void SetGalneraPosition(double left, double top);

        /// <summary>
        /// Height comes before width here, the reverse of the width-then-height order in IfSize;
        /// callers must keep this argument order.
        /// </summary>
        void SetGalneraSize(double height, double width);
        void SetGalneraTabIndex(int galneraTabIndex);
        bool ShowGalneraConfigurationWindow(Grid grid);
        void ToggleSelection();
        void Initialize(long screenElementId, long screenId, EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project project, int galneraCode, IfPoint galneraDropPoint, int layerIndex, IGalnera parentGalnera, object parentCanvas, string galneraIdentityCode, bool shouldCloneResources);
         void UpdateUniqueIdentifiers(long projectId, long screenId, long screenElementId, bool shouldCloneResources);
        /// <summary>
        /// The result keys StyleMappingJSON and VariableMappingJSON and becomes the controlID
        /// string of a display sequence node. VariableMappingJSON rejects a repeated ID with an
        /// exception, while StyleMappingJSON overwrites the earlier entry.
        /// </summary>
        long GetScreenElementID();

        long GetScreenID();

        string GetGalneraName();
        int GetGalneraCode();

        IGalneraParameter GetGalneraParameters();

        string GetSerializedGalneraParameters();

        string GetGalneraThemeParameters();

        double GetGalneraAngle();

        IfSize GetGalneraSize();

        void MoveGalnera(IfPoint offset, double projectHeight = double.PositiveInfinity, double projectWidth = double.PositiveInfinity);
        void DeserializeAndUpdateParameters(bool shouldCloneResources);
        void SetGalneraPosition(IfPoint galneraDropPoint);

        void UpdateGalneraParametersAsString();
        bool IsVisonSelected();
        /// <summary>
        /// StyleMappingJSON copies these two values on every AddStyleMapping call, so the last
        /// galnera added decides the stored project size.
        /// </summary>
        double GetProjectHeight();
        double GetProjectWidth();
        int GetGalneraTabIndex();
        bool ShouldTabStop();
        string GetCompiledStyleMapping();
        string GetCompiledVariableMapping();
    }

}
