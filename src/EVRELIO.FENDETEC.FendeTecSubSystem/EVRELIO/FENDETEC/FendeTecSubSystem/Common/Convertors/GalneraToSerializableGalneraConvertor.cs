/*
 * Turns a tree of screen controls into a tree of serializable records, and restores one control's
 * fields from one record. Convert walks the control list depth first. For each control it copies
 * the element id, code, parameter string and container flag, and it recurses into a container's
 * content collection so nested controls become nested records. ConvertBack works on a single
 * control and does not descend into children.
 */
using System.Collections.ObjectModel;
using ViscontBase = EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.IGalneraControlBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.Common.Convertors {
    public class GalneraToSerializableGalneraConvertor {

        public GalneraToSerializableGalneraConvertor() {}

        /// <summary>
        /// Returns a new collection in the same order as the input. A null input list, or a
        /// container whose content collection is null, makes the foreach throw.
        /// </summary>
        public static ObservableCollection<SerializableGalnera> Convert(ObservableCollection<ViscontBase> galneraControlBaseList) {
            ObservableCollection<SerializableGalnera> galneraSerializableList = new ObservableCollection<SerializableGalnera>();

            foreach (ViscontBase galneraControlBase in galneraControlBaseList) {
                SerializableGalnera serializableGalnera = new SerializableGalnera {
                    ScreenElementId = galneraControlBase.GetScreenElementID(),
                    GalneraCode = galneraControlBase.GetGalneraCode(),
                    GalneraParameterString = galneraControlBase.GetGalneraParameterString(),
                    IsContainerGalnera = galneraControlBase.GetIsContainerGalnera()
                };
                if (serializableGalnera.IsContainerGalnera) {
                    serializableGalnera.ContentViscons = Convert(galneraControlBase.GetContentVisconsCollection());
                } else {
                    serializableGalnera.ContentViscons = null;
                }
                galneraSerializableList.Add(serializableGalnera);
            }

            return galneraSerializableList;
        }

        public static void ConvertBack(ref ViscontBase galneraControlBase, ref SerializableGalnera serializableGalnera) {
            galneraControlBase.SetScreenElementId(serializableGalnera.ScreenElementId);
            galneraControlBase.SetGalneraCode(serializableGalnera.GalneraCode);
            galneraControlBase.SetGalneraParameterString(serializableGalnera.GalneraParameterString);
            galneraControlBase.SetIsContainerGalnera(serializableGalnera.IsContainerGalnera);
            // The flag just set decides the content. A container gets a fresh empty collection,
            // because the record's ContentViscons are not read here, and a non-container gets
            // null.
            if (galneraControlBase.GetIsContainerGalnera()) {
                galneraControlBase.SetContentVisconsCollection(new ObservableCollection<ViscontBase>());
            } else {
                galneraControlBase.SetContentVisconsCollection(null);
            }
        }
    }
}
