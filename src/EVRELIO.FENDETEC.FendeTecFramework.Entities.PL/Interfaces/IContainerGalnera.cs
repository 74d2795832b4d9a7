/*
 * Contract for a galnera that holds children: it exposes a child canvas and takes variable updates
 * shaped like the update delegate.
 */
using EVRELIO.WELDATEC.Platform.Common.Interfaces;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    public interface IContainerGalnera : IGalnera
    {
        IFendeTecCanvas GetChildIfFaceCanvas();
        void UpdateVariableValueHandler(string classType, int index, string value, bool backUp);
    }
}
