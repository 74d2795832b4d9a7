/*
 * Run-mode contract: a galnera receives compiled style and variable parameter strings, applies
 * deserialized parameters, default style and default text, and reports its screen element and
 * screen IDs. Screen height and width travel with the style string.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Events;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

    public interface IRunGalnera : IGalnera
    {
        void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth);

        void SetCompiledVariableParamString(string variableMappingParamStr);

        void SetDeserializedParameterToRunGalnera();

        void ApplyDefaultStyleToGalnera();

        void ApplyDefaultTextToGalnera();

        long GetScreenElementID();

        long GetScreenID();
    }
}
