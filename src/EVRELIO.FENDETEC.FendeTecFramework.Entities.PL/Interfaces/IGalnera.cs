/*
 * Base contract that the edit, run, graph and container galnera interfaces here all extend: a
 * settable update-request delegate, child registration, screen and element ID setters, a content
 * list and a position.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Events;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
    using System.Collections.Generic;

    public interface IGalnera
    {
        VariableValueUpdateRequestEventHandler VariableValueUpdateRequestEvent { get; set; }

        void AddChildGalneraToGalneraLookupTable(Screen screen);
        void AddChildGalnera(IGalnera childGalnera);
        void SetScreenElementID(long screenElementID);
        void SetScreenID(long screenID);
        /// <summary>
        /// SerializableDisplaySeqEntity casts each element to IEditGalnera while walking a
        /// container, so a child that does not implement it throws InvalidCastException.
        /// </summary>
        List<IGalnera> GetContentViscons();
        IfPoint GetGalneraPosition();
    }
}
