/*
 * An abstract base that declares five lookups from one object to a related one, with every
 * argument and most results typed as object. GetInstance only hands back the protected static
 * _Instance, which a subclass must set, and until then it returns null.
 */
namespace EVRELIO.WELDATEC.Platform.Common.Interfaces
{
    public abstract class ITraversalHelper
    {
        #region Instance

        protected static ITraversalHelper _Instance;

        #endregion

        #region abstract methods
        public abstract object GetParentGalneraCanvas(object childGalnera);

        public abstract object GetParentLayerCanvas(object childGalnera);

        public abstract T GetChildOfType<T>(object depObj) where T : class;

        public abstract object GetParentGalnera(object childGalnera);

        public abstract object GetParentContainerGalnera(object childGalnera);

        #endregion

        #region GetInstance
        public static ITraversalHelper GetInstance()
        {
            if (_Instance == null)
            {
                return null;
            }
            return _Instance;
        }
        #endregion
    }
}
