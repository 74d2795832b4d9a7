using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System.Linq;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.TabOrderManager
{
    /// <summary>
    /// Gives the galneras of a layer their tab order in the order the user presses them: each press
    /// gives the next index, and the galnera that held it takes the pressed one's old index.
    /// </summary>
    public class TabOrderManager
    {
        private static TabOrderManager _instance;

        private Layer _layer;

        private int _lastTabIndex;

        private TabOrderManager()
        {
        }

        public static TabOrderManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TabOrderManager();
                }
                return _instance;
            }
        }

        public void UpdateGalneraTabPressOrder(Layer activeLayer, IEditGalnera galnera)
        {
            if (galnera == null)
            {
                return;
            }
            if (!ReferenceEquals(activeLayer, _layer))
            {
                _layer = activeLayer;
                _lastTabIndex = 0;
            }
            _lastTabIndex++;
            IEditGalnera holder = activeLayer.ScreenElements.OfType<IEditGalnera>()
                .FirstOrDefault(g => g != galnera && g.GetGalneraTabIndex() == _lastTabIndex);
            if (holder != null)
            {
                holder.SetGalneraTabIndex(galnera.GetGalneraTabIndex());
            }
            galnera.SetGalneraTabIndex(_lastTabIndex);
        }
    }
}
