using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Newtonsoft.Json;
using System.IO;
using System.Xml.Serialization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Runtime.CompilerServices;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;

namespace EVRELIO.FENDETEC.PLVisualIcons.GalneraBase
{
  [JsonObject("GalneraParameterBase")]
  public abstract class GalneraParameterBase : INotifyPropertyChanged, IGalneraParameter
  {

    #region Constructors

    protected GalneraParameterBase()
    {

    }

    /// <summary>
    /// static constructor, initializes static members only once
    /// </summary>
    static GalneraParameterBase()
    {
      GalneraParameterBase.IsEditMode = true;
    }

    #endregion

    #region IGalneraParameter Implementation
     
    #region Event 

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Properties

    [JsonIgnore]
    [XmlIgnore]
    public static bool IsEditMode { get; set; }

    [JsonIgnore]
    [XmlAttribute("GalneraIndexInParentCollection")]
    public int GalneraIndexInParentCollection
    {
      get { return _GalneraIndexInParentCollection; }
      set { _GalneraIndexInParentCollection = value; Notify(nameof(GalneraIndexInParentCollection)); }
    }

    [JsonIgnore]
    [XmlIgnore]
    public bool ShowTabIndex
    {
      get => this._ShouldShowTabIndex && _ShouldTabStop;
      set { this._ShouldShowTabIndex = value; Notify(nameof(ShowTabIndex)); }
    }
    [JsonIgnore]
    [XmlIgnore]
    public bool ShouldTabStop
    {
      get => _ShouldTabStop;
    }



    [JsonIgnore]
    [XmlIgnore]
    public long ScreenElementID
    {
      get { return _ScreenElementID; }
      set { _ScreenElementID = value; Notify(nameof(ScreenElementID)); }
    }

    [JsonIgnore]
    [XmlIgnore]
    public long ScreenID
    {
      get { return _ScreenID; }
      set { _ScreenID = value; Notify(nameof(ScreenID)); }
    }

    [JsonIgnore]
    [XmlIgnore]
    public bool IsPreviewMode { get => _IsPreviewMode; set => _IsPreviewMode = value; }


    [JsonIgnore]
    [XmlIgnore]
    public long ProjectID
    {
      get { return _ProjectID; }
      set { _ProjectID = value; Notify(nameof(ProjectID)); }
    }

    [JsonIgnore]
    [XmlIgnore]
    public bool IsSelected
    {
      get { return _IsSelected; }
      set { if (_IsSelected != value) { _IsSelected = value; Notify(nameof(IsSelected)); } }
    }

    [JsonIgnore]
    [XmlAttribute("GalneraEditState")]
    public GalneraEditStates GalneraEditState
    {
      get { return _GalneraEditState; }
      set { _GalneraEditState = value; Notify(nameof(GalneraEditState)); }
    }

    [JsonIgnore]
    [XmlAttribute("GalneraIdentificationCode")]
    public string GalneraIdentificationCode
    {
      get { return _GalneraIdentificationCode; }
      set { _GalneraIdentificationCode = value; Notify(nameof(GalneraIdentificationCode)); }
    }

    [JsonIgnore]
    [XmlAttribute("GalneraTabIndex")]
    public int GalneraTabIndex
    {
      get { return _GalneraTabIndex; }
      set { _GalneraTabIndex = value; Notify(nameof(GalneraTabIndex)); }
    }
    #endregion


    #endregion

    #region Methods

    public abstract object DeSerialize(string genericParameters);
    public abstract string Serialize();
    public abstract void SubscribeEvents();
    public abstract void UpdateDeserializedParameters();

    #endregion

    #region Non Public Memnbers


    #region Fields

    /// <summary>
    /// unique id for a project
    /// </summary>
    private long _ProjectID = 0;
    /// <summary>
    /// unique id for a screen in a project
    /// </summary>
    private long _ScreenID = 0;

    /// <summary>
    /// unique id for an icon in the screen
    /// </summary>
    private long _ScreenElementID = 0;

    /// <summary>
    /// indicates if the icon is selected
    /// </summary>
    private bool _IsSelected = false;

    /// <summary>
    /// indicates if the icon is shown in preview mode
    /// </summary>
    private bool _IsPreviewMode = false;

    /// <summary>
    /// indicates the Vicon Edit State i.e new, modified, deleted
    /// </summary>
    protected GalneraEditStates _GalneraEditState = GalneraEditStates.None;

    /// <summary>
    /// represents the unique identification code for a galnera
    /// </summary>
    private string _GalneraIdentificationCode = string.Empty;

    /// <summary>
    /// used to hold the galnera index in parent collection
    /// </summary>
    private int _GalneraIndexInParentCollection = 0;

    /// <summary>
    /// used to hold the tab index of each galnera in the group
    /// </summary>
    private int _GalneraTabIndex = 0;

    /// <summary>
    /// used to decide if the tab stop is pre assigned i.e if the group veicon is split viscons in the group 
    /// may have the tab not set or some may be not desired to have the tab numbers even in the designer mode
    /// </summary>
    protected bool _ShouldTabStop = false;

    /// <summary>
    /// indicates if the tab indexes should be shown.
    /// </summary>
    private bool _ShouldShowTabIndex = false;

    #endregion

    #region Methods

    /// <summary>
    /// implementation of the Inotify Property Changed.
    /// </summary>
    protected void Notify(string propName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propName));
      }
    }


    /// <summary>
    /// De serializes the  paramters
    /// </summary>
    protected object DeSerialize(string genericParameters, Type type)
    {
      XmlSerializer serializer = new XmlSerializer(type);
      TextReader tr = new StringReader(genericParameters);
      var serializedData = (serializer.Deserialize(tr) as GalneraParameterBase);
      serializedData.UpdateDeserializedParameters();
      return serializedData;

    }

    /// <summary>
    /// Serializes the Galnera Paramters in Data Use Mode
    /// </summary>
    protected string Serialize(Type type)
    {
      XmlSerializer tempSerializer = new XmlSerializer(type);
      using (StringWriter sw = new StringWriter())
      {
        tempSerializer.Serialize(sw, this);
        return sw.ToString();
      }
    }

    /// <summary>
    /// makes the clone of the paramters of the galnera, can be overriden in the derived clasess if
    /// the parameters class requires other properties to be cloned from this parameter object.
    /// </summary>
    protected GalneraParameterBase Clone(GalneraParameterBase copyTo)
    {
      copyTo._ProjectID = this._ProjectID;
      copyTo._ScreenID = this._ScreenID;
      copyTo._ScreenElementID = this._ScreenElementID;
      copyTo._GalneraEditState = this._GalneraEditState;
      copyTo._GalneraIdentificationCode = this._GalneraIdentificationCode;
      copyTo._GalneraTabIndex = this._GalneraTabIndex;
      this.AssignJsonSerializableProperties(ref copyTo);
      return copyTo;
    }


    private void AssignJsonSerializableProperties(ref GalneraParameterBase copyTo)
    {
      copyTo.Height = Height;
      copyTo.Width = Width;
      copyTo.Top = Top;
      copyTo.Left = Left;
      copyTo.Angle = Angle;
      copyTo.Startx = Startx;
      copyTo.Starty = Starty;
      copyTo.Endx = Endx;
      copyTo.Endy = Endy;
    }

    #endregion

    #endregion

    #region Upadated Intereface Implementation

    /// <summary>
    /// updates the unique identifiers, then lets the derived class act accordingly
    /// </summary>
    public void UpdateUniqueIdentifiers(long projectId, long screenID, long screenElementId, bool shouldCloneResources)
    {
      this.ProjectID = projectId;
      this.ScreenID = screenID;
      this.ScreenElementID = screenElementId;
      this.UpdateUniqueIdentifiers(shouldCloneResources);
    }

    /// <summary>
    /// gets the screen Id 
    /// </summary>
    public long GetScreenID()
    {
      return this.ScreenID;
    }

    protected abstract void UpdateUniqueIdentifiers(bool shouldCloneResources);
    public abstract List<string> CloneResources();

    #endregion

    #region JSon Serializable Methods

    double _Startx = 0;
    [JsonProperty("Startx")]
    [XmlAttribute("Startx")]
    public double Startx
    {
      get { return _Startx; }
      set { _Startx = value; Notify(nameof(Startx)); }
    }

    double _Starty = 0;
    [JsonProperty("Starty")]
    [XmlAttribute("Starty")]
    public double Starty
    {
      get { return _Starty; }
      set { _Starty = value; Notify(nameof(Starty)); }
    }

    double _Endx = 0;
    [JsonProperty("Endx")]
    [XmlAttribute("Endx")]
    public double Endx
    {
      get { return _Endx; }
      set { _Endx = value; Notify(nameof(Endx)); }
    }


    double _Endy = 0;
    [JsonProperty("Endy")]
    [XmlAttribute("Endy")]
    public double Endy
    {
      get { return _Endy; }
      set { _Endy = value; Notify(nameof(Endy)); }
    }

    double _Height = 0;
    [JsonProperty("height")]
    [XmlAttribute("Height")]
    public double Height
    {
      get { return _Height; }
      set { _Height = value; Notify(nameof(Height)); }
    }
    double _Width = 0;
    [JsonProperty("width")]
    [XmlAttribute("width")]
    public double Width
    {
      get
      {
        return _Width;
      }
      set { _Width = value; Notify(nameof(Width)); }
    }

    double _Top = 0;
    [JsonProperty("top")]
    [XmlAttribute("top")]
    public double Top
    {
      get { return _Top; }
      set { _Top = value; Notify(nameof(Top)); }
    }

    double _Left = 0;
    [JsonProperty("left")]
    [XmlAttribute("left")]
    public double Left
    {
      get
      {
        return _Left;
      }
      set { _Left = value; Notify(nameof(Left)); }
    }

    double _Angle = 0;
    [JsonProperty("angle")]
    [XmlAttribute("angle")]
    public double Angle
    {
      get { return _Angle; }
      set { _Angle = value; Notify(nameof(Angle)); }
    }


    [XmlIgnore]
    [JsonIgnore]
    public string PositionInString
    {
      get
      {
        return (Left.ToString() + ", " + Top.ToString());
      }
    }
    #endregion
  }
}
