/*
 * Mutable width and height pair, returned by IEditGalnera.GetGalneraSize, with a copy constructor.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public class IfSize
    {
        double width;
        double height;

        public IfSize()
        { }

        /// <summary>
        /// Copies both dimensions with no range check, so negative or NaN values carry over
        /// unchanged.
        /// </summary>
        public IfSize(IfSize ifSize)
        {
            this.Height = ifSize.Height;
            this.Width = ifSize.Width;
        }

        public double Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }
    }
}
