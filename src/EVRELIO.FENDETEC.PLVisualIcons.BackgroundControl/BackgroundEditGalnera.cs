/*
 * Designer-side form of the screen background, a container galnera on the background and drawings
 * layer. It adds the edit-mode members to BackgroundUserControl: cloning, the compiled style and
 * variable mappings, access to the child canvas and forwarding of variable updates. The compiled
 * style is this galnera's common background entities serialized to JSON.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.PLVisualIcons.BackgroundControl.Common;
using EVRELIO.PLVisualIcons.BackgroundControl.Common.ConfigurationEntities;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;

namespace EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl.EditMode
{
    /// <summary>
    /// The screen's background in the designer: the container on the background and drawings layer
    /// whose child canvas holds the drawings.
    /// </summary>
    public class BackgroundEditGalnera : BackgroundUserControl, IEditGalnera, IContainerGalnera, IBackgroundLayerGalnera
    {
        public BackgroundEditGalnera()
        {
            // The galnera is marked as a container and starts with an empty child collection
            // rather than null.
            IsContainerGalnera = true;
            ContentViscons = new ObservableCollection<IGalneraControlBase>();
        }

        public IEditGalnera CloneGalnera()
        {
            // The copy is built with the default constructor. It then gets the result of cloning
            // this parameter, and this galnera's contents through CloneGalneraContents.
            BackgroundEditGalnera clonedItem = new BackgroundEditGalnera();
            clonedItem._BackgroundParameter = _BackgroundParameter.Clone() as BackgroundParameter;
            this.CloneGalneraContents(clonedItem);
            return clonedItem;
        }

        bool IEditGalnera.IsCut()
        {
            return IsCut;
        }

        public string GetCompiledStyleMapping()
        {
            // The common entities are cloned into a BackgroundSerializableStyle and serialized
            // with Json.NET, so the returned string is the style's JSON.
            BackgroundSerializableStyle styleClass = new BackgroundSerializableStyle();
            styleClass.BackgroundCommonEntities = _BackgroundParameter.BackgroundCommonEntities.Clone() as BackgroundMappingEntity;
            return JsonConvert.SerializeObject(styleClass);
        }

        /// <summary>
        /// Callers get null here, not an empty mapping.
        /// </summary>
        public string GetCompiledVariableMapping()
        {
            //No variable mapping for this galnera.
            return null;
        }

        public IFendeTecCanvas GetChildIfFaceCanvas()
        {
            return ChildIfFaceCanvas;
        }

        /// <summary>
        /// The arguments pass unchanged to RaiseVariableValueUpdateRequestEvent.
        /// </summary>
        public void UpdateVariableValueHandler(string classType, int index, string value, bool backUp)
        {
            RaiseVariableValueUpdateRequestEvent(classType, index, value, backUp);
        }
    }
}
