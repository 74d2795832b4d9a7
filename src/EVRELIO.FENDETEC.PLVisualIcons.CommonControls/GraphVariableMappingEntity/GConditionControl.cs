/*
 * Groups three lists of graph condition data behind properties that raise PropertyChanged whenever
 * a list is replaced. Each setter raises the event with a name taken from Constants. Adding or
 * removing items inside a list does not raise it here. Clone passes the same list instances to the
 * new object, so an edit made through either copy shows in both.
 */
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.GraphVariableMappingEntity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using Newtonsoft.Json;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.GraphVariableMappingEntity
{
    public class GraphConditions : INotifyPropertyChanged, ICloneable
    {

        #region Private Fields

        List<object> _listGraphConditionUC;

        ObservableCollection<GraphMappingEntity> _graphEntityList;

        ObservableCollection<GraphMappingEntity> _variableDynamicMappingList;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Starts every list empty rather than null, so the getters return null only after a setter
        /// assigns null.
        /// </summary>
        public GraphConditions()
        {
            _listGraphConditionUC = new List<object>();
            _graphEntityList = new ObservableCollection<GraphMappingEntity>();
            _variableDynamicMappingList = new ObservableCollection<GraphMappingEntity>();
        }

        #endregion

        #region Property

        /// <summary>
        /// Both serializers skip this property, so a deserialized instance keeps the empty list set
        /// by the constructor.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<object> ListGraphConditionUC
        {
            get { return _listGraphConditionUC; }
            set
            {
                _listGraphConditionUC = value;
                OnPropertychanged(Constants.ListConditions);
            }
        }

        /// <summary>
        /// XML writes this list as GraphEntityList, but JSON skips it.
        /// </summary>
        [JsonIgnore]
        [XmlElement("GraphEntityList")]
        public ObservableCollection<GraphMappingEntity> GraphEntityList
        {
            get { return _graphEntityList; }
            set
            {
                _graphEntityList = value;
                OnPropertychanged(Constants.GraphEntityList);
            }
        }

        [JsonIgnore]
        [XmlElement("VariableVsVariableEntityList")]
        public ObservableCollection<GraphMappingEntity> VariableVsVariableEntityList
        {
            get { return _variableDynamicMappingList; }
            set
            {
                _variableDynamicMappingList = value;
                OnPropertychanged(Constants.VariableVsVariableEntityList);
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnPropertychanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Clone assigns through the setters, but the new object has no handlers yet, so no
        /// PropertyChanged event fires during cloning.
        /// </summary>
        public object Clone()
        {
            GraphConditions graphCondictions = new GraphConditions();
            graphCondictions.ListGraphConditionUC = this.ListGraphConditionUC;
            graphCondictions.GraphEntityList = this.GraphEntityList;
            graphCondictions.VariableVsVariableEntityList = this.VariableVsVariableEntityList;
            return graphCondictions;
        }

    }
    public class GraphMappingEntity
    {



    }
}
