using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Collections.ObjectModel;

namespace EVRELIO.FENDETEC.PLVisualIcons.GalneraBase
{
  public interface IGalneraControlBase : IGalnera
  {
    #region Methods



    /// <summary>
    /// Intializes the New in DataEntryMode
    /// </summary>
    void Initialize(long screenElementId, long screenId, Project project, int galneraCode, IfPoint galneraDropPoint,
      int layerIndex, IGalnera parentGalnera, object parentCanvas, string galneraIdentityCode, bool shouldCloneResources);

    /// <summary>
    /// Sets the position of the galnera into the screen resetting the drop points of the galnera into the screen
    /// where the galnera will be set
    /// </summary>
    /// <param name="left"> left position </param>
    /// <param name="top">  top position </param>
    void SetGalneraPosition(double left, double top);

    /// <summary>
    /// Sets the childs or inner components sizes and positions that are resembling the parent cotnrol's dimension
    /// </summary>
    /// <param name="height">Posible height</param>
    /// <param name="width">Possible width of the contorl</param>
    void SetGalneraSize(double height, double width);

    void SetGalneraAngle(double angle);

    void RotateGalneraIncremental(double angle);

    /// <summary>
    /// Gets the visconsize
    /// </summary>
    /// <returns>simple structure containg height and width of the galnera</returns>
    IfSize GetGalneraSize();

    /// <summary>
    /// Gets the angle of the galnera in which its rotated
    /// </summary>
    /// <returns>angle in double, zero incase of no rotation</returns>
    double GetGalneraAngle();

    /// <summary>
    /// Moves the galnera to the new location specified in the target offset passed
    /// </summary>
    /// <param name="offset"> may contain positive or negative value to identify if the control is to be moved to north east side or south west </param>
    void MoveGalnera(IfPoint offset, double projectHeight = double.PositiveInfinity, double projectWidth = double.PositiveInfinity);

    void ScaleGalneraCommonParam(double scalingFactorWidth, double scalingFactorHeight);


    long GetScreenElementID();
    int GetGalneraCode();
    string GetGalneraParameterString();
    bool GetIsContainerGalnera();
    ObservableCollection<IGalneraControlBase> GetContentVisconsCollection();


    void SetScreenElementId(long screenElementId);

    void SetGalneraCode(int galneraCode);

    void SetGalneraParameterString(string galneraParameterString);



    void SetIsContainerGalnera(bool isContainerGalnera);


    IGalneraParameter GetGalneraParameters();

    void SetContentVisconsCollection(ObservableCollection<IGalneraControlBase> contentViscons);





    #endregion

    #region Props


    double GetMinHeight();
    double GetMinWidth();

    bool Compile(bool generateErrorLog);

    string GetGalneraIdentityCode();
    string GetGalneraName();

    #endregion

  }
}
