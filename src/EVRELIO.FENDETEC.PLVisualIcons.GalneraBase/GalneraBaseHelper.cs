using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;

namespace EVRELIO.FENDETEC.PLVisualIcons.GalneraBase
{
  /// <summary>
  /// Functioanlity Class, Always encapsulated in each Galnera Class
  /// </summary>
  public class GalneraBaseHelper : INotifyPropertyChanged
  {


    #region Backing Fields

    private long _ScreenElementId = 0;
    private long _ScreenId = 0; 
    private long _ProjectId = 0;
    private int _GalneraCode = 0;
    private string _GalneraIdentityCode;
    private string _GalneraParameterString;
    private double _ProjectHeightInPixels = 0;
    private double _ProjectWidthInPixels = 0;
    private double _ProjectHeightInResolution = 0;
    private double _ProjectWidthInResolution = 0;
    private int _LayerIndex = 0;

    #endregion


    #region Property Changed

    public event PropertyChangedEventHandler PropertyChanged;

    public string GalneraName { get; set; }

    public int LayerIndex { get => _LayerIndex; set => _LayerIndex = value; }
    public int GalneraCode { get => _GalneraCode; set => _GalneraCode = value; }
    public string GalneraIdentityCode { get => _GalneraIdentityCode; set => _GalneraIdentityCode = value; }

    /// <summary>
    /// represents the icon identifier which is unique for each icon in Screen Data Base Table
    /// </summary>
    public long ScreenElementId
    {
      get => _ScreenElementId;
      set => SetAndNotify(ref _ScreenElementId, value);
    }

    /// <summary>
    /// represents the screen identifier which is unique for each screen for a particular project in Database Table.
    /// </summary>
    public long ScreenId
    {
      get => _ScreenId;
      set => SetAndNotify(ref _ScreenId, value);
    }


    /// <summary>
    /// represents the Project Id of the screen which is unique in Project Database Table
    /// </summary>
    public long ProjectId
    {
      get => _ProjectId;
      set => SetAndNotify(ref _ProjectId, value);
    }


    /// <summary>
    /// ViscomParameter entities providing Startx, Starty, EndX, EndY, Height, Width, Angle etc of the Galnera
    /// </summary>
    public string GalneraParameterString
    {
      get => _GalneraParameterString;
      set => SetAndNotify(ref _GalneraParameterString, value);
    }

    /// <summary>
    /// represents the Height of the project in the native resolution 
    /// </summary>
    public double ProjectHeightInPixels
    {
      get => _ProjectHeightInPixels;
      set => SetAndNotify(ref _ProjectHeightInPixels, value);
    }


    /// <summary>
    /// represents the Width of the project in the native resolution
    /// </summary>
    public double ProjectWidthInPixels
    {
      get => _ProjectWidthInPixels;
      set => SetAndNotify(ref _ProjectWidthInPixels, value);
    }


    /// <summary>
    /// represents the project width in scaled resolution
    /// </summary>
    public double ProjectWidthInResolution
    {
      get => _ProjectWidthInResolution;
      set => SetAndNotify(ref _ProjectWidthInResolution, value);
    }


    /// <summary>
    /// represents the project height in scaled resolution
    /// </summary>
    public double ProjectHeightInResolution
    {
      get => _ProjectHeightInResolution;
      set => SetAndNotify(ref _ProjectHeightInResolution, value);
    }





    /// <summary>
    /// Sets the new value and notifies subscribers if the value changed
    /// </summary>
    private void SetAndNotify<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null)
    {
      if (!Object.Equals(oldValue, newValue))
      {
        oldValue = newValue;// set new value
                            // notify 
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }


    #endregion



    #region Inner Members

    /// <summary>
    /// The compilation log's errors of this galnera for the messages of an entity's error collection, which is emptied
    /// </summary>
    public List<IfFaceCompilationLogEntry> GetCompilationErrors(Dictionary<string, List<string>> errorCollection)
    {
      List<IfFaceCompilationLogEntry> errors = new List<IfFaceCompilationLogEntry>();
      foreach (List<string> messages in errorCollection.Values)
      {
        foreach (string message in messages)
        {
          errors.Add(new IfFaceCompilationLogEntry
          {
            ScreenElementId = this.ScreenElementId,
            Message = message,
            GalneraName = this.GalneraName,
            Details = string.Empty,
            ScreenId = this.ScreenId,
            LayerId = this.LayerIndex
          });
        }
      }
      errorCollection.Clear();
      return errors;
    }

    public long GetScreenElementID()
    {
      return this.ScreenElementId;
    }

    public long GetScreenID()
    {
      return this.ScreenId;
    }

    public string GetGalneraName()
    {
      return this.GalneraName;
    }

    public double GetProjectHeight()
    {
      return this.ProjectHeightInResolution;
    }

    public double GetProjectWidth()
    {
      return this.ProjectWidthInResolution;
    }

    public object GetItemKey()
    {
      return ScreenElementId;
    }

    public void SetProjectSizeInPixelsAndResolution(Project project)
    {
      this.ProjectHeightInPixels = project.ProjectHeightInPixels;
      this.ProjectWidthInPixels = project.ProjectWidthInPixels;
      this.ProjectHeightInResolution = project.ProjectHeightInResolution;
      this.ProjectWidthInResolution = project.ProjectWidthInResolution;
    }

    public void SetGalneraParameterString(string parameterString)
    {
      this.GalneraParameterString = parameterString;
    }

    public int GetGalneraCode()
    {
      return this.GalneraCode;
    }

    public string GetGalneraParameterString()
    {
      return this.GalneraParameterString;
    }

    public void SetScreenElementID(long screenElementID)
    {
      this._ScreenElementId = screenElementID;
    }

    public void SetScreenID(long screenID)
    {
      this._ScreenId = screenID;
    }
    #endregion
  }
}
