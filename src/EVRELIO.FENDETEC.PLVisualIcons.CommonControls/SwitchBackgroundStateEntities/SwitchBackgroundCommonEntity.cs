/*
 * Exposes the assign galnera's state background under switch names and produces copies of it.
 * Clone copies each listed property into a new instance and only then calls SubscribeEvents, so
 * the copy's event wiring starts from its finished state.
 */
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities
{
    /// <summary>
    /// Background of one switch state; the same entity as the assign galnera's state background.
    /// </summary>
    public class SwitchBackgroundCommonEntity : AssignBackgroundCommonEntity
    {
        /// <summary>
        /// Returns the base error collection itself under a switch name; XmlIgnore keeps it out of
        /// XML output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, List<string>> SwitchBackgroundErrorCollection => AssignBackgroundErrorCollection;

        public override object Clone()
        {
            // Collection-valued properties are assigned as they are and are not rebuilt here.
            SwitchBackgroundCommonEntity cloneObject = new SwitchBackgroundCommonEntity
            {
                FillType = FillType,
                ImageSizeType = ImageSizeType,
                Caption = Caption,
                IsReset = IsReset,
                UserSelectedBackgroundColor = UserSelectedBackgroundColor,
                BackgroundColor = BackgroundColor,
                UserSelectedFontColor = UserSelectedFontColor,
                FontColor = FontColor,
                BackgroundImageFullPath = BackgroundImageFullPath,
                BackgroundPathCollectionForOFFState = BackgroundPathCollectionForOFFState,
                BackgroundPathCollectionForONState = BackgroundPathCollectionForONState,
                BackgroundImageFileName = BackgroundImageFileName,
                CompiledBackgroundImageFullPath = CompiledBackgroundImageFullPath,
                _ProjectId = _ProjectId,
                _ScreenId = _ScreenId,
                Opacity = Opacity,
                ResourcesFolder = ResourcesFolder,
                FinalBackgroundImageFilePath = FinalBackgroundImageFilePath,
                BackgroundPathCollectionForTrigger = BackgroundPathCollectionForTrigger,
                MaintainListOfTriggers = MaintainListOfTriggers
            };
            // Runs after all properties are set, so whatever the base class wires up sees the
            // copied values.
            cloneObject.SubscribeEvents();
            return cloneObject;
        }
    }
}
