/*
 * Abstract base for parameter entities keyed by project and screen ids; UpdateUniqueIdentifiers
 * stores both ids and then calls the derived UpdateResourcesFolder, while derived classes supply
 * compiling, event subscription, cloning and disposal.
 */
using System;

namespace EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities
{
  public abstract class GalneraParamterEntityBase : ICloneable, IDisposable
  {
    #region Fields

    protected long _ProjectId = 0;
    protected long _ScreenId = 0;

    #endregion

    #region Constructors

    protected GalneraParamterEntityBase()
    {

    }

    #endregion

    #region Non Public Members

    public void UpdateUniqueIdentifiers(long projectId, long screenId, bool shouldCloneResources)
    {
      this._ProjectId = projectId;
      this._ScreenId = screenId;
      // Runs after both ids are set so the override sees the new ids; deletePrevResource is always
      // false here.
      this.UpdateResourcesFolder(false, shouldCloneResources);
    }

    #endregion

    #region Abstract Members

    public abstract bool Compile();

    public abstract void SubscribeEvents();

    public abstract void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources);

    public abstract object Clone();

    public abstract void Dispose();

    #endregion

  }
}
