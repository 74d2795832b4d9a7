/*
 * Holds one designer step that can be undone or redone: the ActionEnum kind of the step and one
 * parameter object per galnera it touched. It also offers the galneras of those parameters as a
 * collection.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo
{
    /// <summary>
    /// An action to undo/redo 
    /// </summary>
    public class DesignerUndoRedoAction
    {
        ActionEnum action;
        public ActionEnum Action { get => action; set => action = value; }

        List<GalneraSpecificActionParams> affectedGalneraPArams;
        public List<GalneraSpecificActionParams> AffectedGalneraParams { get => affectedGalneraPArams; set => affectedGalneraPArams = value; }


        /// <summary>
        /// A new collection is built on every read, taking each parameter's Galnera in list order,
        /// so changing the returned collection leaves AffectedGalneraParams unchanged. The Cast
        /// call throws ArgumentNullException when AffectedGalneraParams is null.
        /// </summary>
        public ObservableCollection <IEditGalnera> AffectedViscons => new ObservableCollection<IEditGalnera> 
            (AffectedGalneraParams.Cast<GalneraSpecificActionParams>().Select(x => x.Galnera).ToList());
    }
}
