/*
 * Keeps a designer element's geometry (height, width, top, left and angle) as plain doubles under
 * lower-case JSON keys, along with border, background and font sub-objects. Each sub-object starts
 * as a new instance, so a fresh style has no null parts unless a caller assigns null. Only the
 * three sub-object setters raise PropertyChanged. Geometry changes are silent.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignSerializableStyle : SerializableStyleMappingBase
    {
        /// <summary>
        /// Geometry values default to 0. The setters store any value as given, with no range check,
        /// so negatives or NaN are kept.
        /// </summary>
        private double _AssignParamHeight = 0;
        [JsonProperty("height")]
        public double AssignParamHeight
        {
            get { return _AssignParamHeight; }
            set
            {
                _AssignParamHeight = value;
            }
        }

        private double _AssignParamWidth = 0;
        [JsonProperty("width")]
        public double AssignParamWidth
        {
            get { return _AssignParamWidth; }
            set
            {
                _AssignParamWidth = value;
            }
        }

        private double _AssignParamTop = 0;
        [JsonProperty("top")]
        public double AssignParamTop
        {
            get { return _AssignParamTop; }
            set
            {
                _AssignParamTop = value;
            }
        }

        private double _AssignParamLeft = 0;
        [JsonProperty("left")]
        public double AssignParamLeft
        {
            get { return _AssignParamLeft; }
            set
            {
                _AssignParamLeft = value;
            }
        }

        private double _AssignParamAngle = 0;
        [JsonProperty("angle")]
        public double AssignParamAngle
        {
            get { return _AssignParamAngle; }
            set
            {
                _AssignParamAngle = value;
            }
        }

        private BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        [JsonProperty("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return _BorderMappingEntity; }
            // Notifies on every assignment, even when the same instance is assigned again. Changes
            // made inside the existing border object never pass through this setter, so they raise
            // nothing here.
            set
            {
                _BorderMappingEntity = value;
                Notify("BorderMappingEntity");
            }
        }

        private AssignBackgroundEntities _AssignBackgroundEntities = new AssignBackgroundEntities();
        [JsonProperty("background")]
        public AssignBackgroundEntities AssignBackgroundEntities
        {
            get { return _AssignBackgroundEntities; }
            set
            {
                _AssignBackgroundEntities = value;
                Notify("AssignBackgroundEntities");
            }
        }


        /// <summary>
        /// With NullValueHandling.Ignore, a null font is left out of written JSON. On reading, a
        /// null "font" value is skipped, so the default instance built with true stays in place.
        /// </summary>
        private FontMappingEntity _FontMappingEntity = new FontMappingEntity(true);
        [JsonProperty("font", NullValueHandling = NullValueHandling.Ignore)]
        public FontMappingEntity FontMappingEntity
        {
            get { return _FontMappingEntity; }
            set
            {
                _FontMappingEntity = value;
                Notify("FontMappingEntity");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name. When no listener has subscribed, the null
        /// check makes it do nothing.
        /// </summary>
        void Notify(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }
    }
}
