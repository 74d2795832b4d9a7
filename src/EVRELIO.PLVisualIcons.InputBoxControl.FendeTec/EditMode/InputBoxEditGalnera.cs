/*
 * Provides the edit-mode form of the input box control. The constructor replaces ContentRoot's
 * template with the "InputBoxEditTemplate" resource. CloneGalnera builds a copy whose parameter
 * comes from Clone() and then lets the base class copy its own contents. Every IEditGalnera member
 * here passes its arguments unchanged to the base-class method of the same name and returns that
 * method's result.
 */
using System.Windows;
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;

namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec.EditMode
{
    /// <summary>
    /// UC for InputBoxEditGalnera. Is used for Edit Mode in Visconpanel.
    /// </summary>
    public class InputBoxEditGalnera : InputBoxUserControl, IEditGalnera, IGalnera
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public InputBoxEditGalnera()
        {
            //Here the edit Template is set
            ContentRoot.Template = Resources["InputBoxEditTemplate"] as ControlTemplate;
        }

        #endregion Constructor

        #region IEditGalnera

        /// <summary>
        /// Clone the Galnera
        /// </summary>
        /// <returns>The cloned galnera</returns>
        public IEditGalnera CloneGalnera()
        {
            // The new instance runs the same constructor, so the clone also gets the edit
            // template.
            var cloned = new InputBoxEditGalnera();
            // The clone receives the object returned by Clone() instead of sharing this instance's
            // parameter reference.
            cloned._InputBoxParameter = _InputBoxParameter.Clone() as InputBoxParameter;
            // Both parameter fields of the clone point at the same cloned object, so changes seen
            // through one field are seen through the other.
            cloned._GalneraParameter = cloned._InputBoxParameter;

            //Clone attributes of GalneraControlIfFaceBase
            base.CloneGalneraContents((GalneraControlIfFaceBase)cloned);

            // The clone is returned only after the base class has copied its contents into it, so
            // it is complete when the caller gets it.
            return cloned;
        }

        /// <summary>
        /// Determines if galnera is in cut mode
        /// </summary>
        /// <returns>Returns true if galnera is in cut mode, otherwise false</returns>
        public bool IsCut()
        {
            // Exposes the base IsCut member as a method, in the form the interface requires.
            return base.IsCut;
        }

        /// <summary>
        /// Used to move a galnera
        /// </summary>
        /// <param name="movement">Contains the new X and Y coordinates of the moved galnera</param>
        public void MoveGalnera(IfPoint movement)
        {
            // The one-argument interface form always passes double.PositiveInfinity for both extra
            // arguments of the three-argument overload.
            MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

        /// <summary>
        /// Sets the galnera parameters from their string form.
        /// </summary>
        /// <param name="parameterString">The parameters as string.</param>
        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        #endregion IEditGalnera

        #region IEditGalnera explicit

        /// <summary>
        /// These explicit implementations can only be called through an IEditGalnera reference, and
        /// each one forwards directly to the base method with the same name.
        /// </summary>
        bool IEditGalnera.Compile(object contextEntities, bool generateGalneraParameters, bool generateGalneraStates)
        {
            return base.Compile(contextEntities, generateGalneraParameters, generateGalneraStates);
        }

        void IEditGalnera.CutGalnera()
        {
            base.CutGalnera();
        }

        void IEditGalnera.DeselectAsSelectionReference()
        {
            base.DeselectAsSelectionReference();
        }

        void IEditGalnera.DeSelectGalnera()
        {
            base.DeSelectGalnera();
        }

        GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return base.GetGalneraEditState();
        }

        void IEditGalnera.ResetCutGalnera()
        {
            base.ResetCutGalnera();
        }

        void IEditGalnera.SelectGalnera()
        {
            base.SelectGalnera();
        }

        void IEditGalnera.SetAsSelectionReference()
        {
            base.SetAsSelectionReference();
        }

        void IEditGalnera.SetShouldShowTabIndex(bool shouldShowTabIndex)
        {
            base.SetShouldShowTabIndex(shouldShowTabIndex);
        }

        void IEditGalnera.SetGalneraTabIndex(int tabIndex)
        {
            base.SetGalneraTabIndex(tabIndex);
        }

        void IEditGalnera.ToggleSelection()
        {
            base.ToggleSelection();
        }

        /// <summary>
        /// The old and new ids and the circuit flag reach the base method unchanged, and no check
        /// is made here.
        /// </summary>
        void IEditGalnera.UpdateUniqueIdentifiers(long oldscreenID, long newscreenID, long newvisconID, bool isUsedWithinCircuit)
        {
            base.UpdateUniqueIdentifiers(oldscreenID, newscreenID, newvisconID, isUsedWithinCircuit);
        }

        long IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        void IEditGalnera.SetGalneraPosition(IfPoint newPositionValue)
        {
            base.SetGalneraPosition(newPositionValue);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

        double IEditGalnera.GetProjectHeight()
        {
            return base.GetProjectHeight();
        }

        double IEditGalnera.GetProjectWidth()
        {
            return base.GetProjectWidth();
        }

        int IEditGalnera.GetGalneraTabIndex()
        {
            return base.GetGalneraTabIndex();
        }

        bool IEditGalnera.ShouldTabStop()
        {
            return base.ShouldTabStop();
        }

        #endregion IEditGalnera explicit
    }
}
