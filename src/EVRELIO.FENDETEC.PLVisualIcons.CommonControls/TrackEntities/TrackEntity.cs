/*
 * Holds the sizes, margins and backgrounds of a track and its thumb as settable data with no
 * behaviour of its own. The grid lengths start as new instances, so the derived getters can read
 * them without a null check. The two background entities start null.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TrackEntities
{
    /// <summary>
    /// A track with a movable thumb (run length selector): sizes, margins and backgrounds.
    /// </summary>
    public class TrackEntity
    {
        public BackgroundMappingEntity TrackBackgroundEntity { get; set; }

        public BackgroundMappingEntity ThumbBackgroundEntity { get; set; }

        public double TrackWidth { get; set; }

        public double TrackHeight { get; set; }

        public double TrackTopWRTCanvas { get; set; }

        public IfGridLength ThumbWidthSelector { get; set; } = new IfGridLength();

        public IfGridLength ThumbHeightSelector { get; set; } = new IfGridLength();

        public IfGridLength ThumbPointerPosition { get; set; } = new IfGridLength();

        public IfGridLength ThumbPointerPositionCol1 { get; set; } = new IfGridLength();

        public IfGridLength ThumbSelectorLeftMargin { get; set; } = new IfGridLength();

        public IfGridLength ThumbSelectorRightMargin { get; set; } = new IfGridLength();

        public IfGridLength ThumbSelectorTopMargin { get; set; } = new IfGridLength();

        public IfGridLength ThumbSelectorBottomMargin { get; set; } = new IfGridLength();

        /// <summary>
        /// The largest left margin that keeps the thumb inside the track
        /// </summary>
        public double MaxThumbLeftMarginValue => TrackWidth - ThumbWidthSelector.Value;

        /// <summary>
        /// The maximum left margin above is the track width minus the thumb width: a 200-wide track
        /// and a 30-wide thumb give 170, and a thumb wider than the track gives a negative value.
        /// Like it, this getter reads through a grid length and fails if that property was set to
        /// null.
        /// </summary>
        public double ThumbSelectorLeftMarginVal => ThumbSelectorLeftMargin.Value;

        public double ThumbSelectorRightMarginVal => ThumbSelectorRightMargin.Value;

        public double RunLengthSelectorCol1Val { get; set; }

        public double RunLengthSelectorCol2Val { get; set; }

        public double RunLengthSelectorCol3Val { get; set; }
    }
}
