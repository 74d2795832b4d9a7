/*
 * Mutable rectangle stored as left, top, width and height, with Right and Bottom computed on each
 * read rather than stored.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures
{
    public class IfRect
    {
        double width;
        double height;
        double left;
        double top;

        public IfRect()
        {}

        /// <summary>
        /// Only the four stored values are copied; Right and Bottom follow from them.
        /// </summary>
        public IfRect(IfRect ifRect)
        {
            this.Left = ifRect.Left;
            this.Top = ifRect.Top;
            this.Height = ifRect.Height;
            this.Width = ifRect.Width;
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

        public double Left
        {
            get
            {
                return this.left;
            }

            set
            {
                this.left = value;
            }
        }

        public double Top
        {
            get
            {
                return this.top;
            }

            set
            {
                this.top = value;
            }
        }

        /// <summary>
        /// With Left 10 and Width 30, Right is 40. Widths are not checked, so a negative width puts
        /// Right left of Left.
        /// </summary>
        public double Right
        {
            get { return Left + Width; }
        }

        /// <summary>
        /// With Top 5 and Height 20, Bottom is 25.
        /// </summary>
        public double Bottom
        {
            get { return Top + Height; }
        }
    }
}
