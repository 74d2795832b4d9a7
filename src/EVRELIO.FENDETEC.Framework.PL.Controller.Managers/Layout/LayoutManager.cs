using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using System.Linq;

namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Layout
{
    /// <summary>
    /// Singleton to hold layout related user preferences such as initial margin, reference visconsize etc.
    /// This is used to decide the size and position of galneraContainer to be dropped from the catalog to the pallete.
    /// </summary>
    public class LayoutManager
    {
        private static LayoutManager _instance = null;

        private LayoutManager()
        {
            var pos = new IfPoint();
            pos.X = 0;
            pos.Y = 0; //referenceGalneraPosition

            var size = new IfSize();
            size.Height = 0;
            size.Width = 0; //referenceGalneraSize

            referenceGalneraSize = new IfSize(size);
            referenceGalneraPosition = new IfPoint(pos);
            referenceGalneraAngle = 0;
        }

        public static LayoutManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LayoutManager();
                }
                return _instance;
            }
        }


        IfSize referenceGalneraSize;
        /// <summary>
        /// Reference GalneraSize in the current Project. This is basically the size of the galneraContainer hosting the visuals of a
        /// galnera drawn from the catalog to the pallete. This is set from project settings and when a project is opened.
        /// </summary>
        public IfSize ReferenceGalneraSize { get => referenceGalneraSize; set => referenceGalneraSize = value; }

        IfPoint referenceGalneraPosition;
        /// <summary>
        /// Reference GalneraPos for the next ViconContainer to be dropped.
        /// </summary>
        public IfPoint ReferenceGalneraPosition { get => referenceGalneraPosition; set => referenceGalneraPosition = value; }

        double referenceGalneraAngle;
        /// <summary>
        /// Reference Galnera angle in degrees for the next galneraContainer to be dropped
        /// </summary>
        public double ReferenceGalneraAngle { get => referenceGalneraAngle; set => referenceGalneraAngle = value; }


        /// <summary>
        /// Sets the ReferenceGalneraSize.
        /// </summary>
        /// <param name="height">Initial Height </param>
        /// <param name="width">Initial Width.</param>
        public void SetReferenceGalneraSize(double height, double width)
        {
            referenceGalneraSize.Height = height;
            referenceGalneraSize.Width = width;
        }
    }
}
