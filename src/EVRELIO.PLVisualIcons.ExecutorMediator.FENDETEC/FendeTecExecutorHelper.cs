/*
 * Static helpers for the executor: map a screen file path onto the compiled screens folder, pass
 * through two image folder paths from GalneraHelperManager, and build a MediaElement sized to fit
 * inside a bordered ContentControl. The media element is shrunk by GetOuterLineWidthThickness, so
 * the two sizing methods work together.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;

namespace EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC
{
    public static class FendeTecExecutorHelper
    {
        /// <summary>
        /// Keeps the last three path segments and re-roots them under the compiled screens folder.
        /// For example, C:\A\B\C\D.scr gives C:\A as the folder to drop, so B\C\D.scr is combined
        /// with CompiledScreensFolderFullPath. A path with fewer than three backslashes makes
        /// LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetCompiledScrPathForExecutor(this string path)
        {
            string compiledScrPath = string.Empty;

            // Null or empty input returns string.Empty rather than throwing.
            if (path != null && path != string.Empty)
            {
                string screensFolderName = path.Substring(0, path.LastIndexOf('\\'));
                string visualIconsFolderName = screensFolderName.Substring(0, screensFolderName.LastIndexOf('\\'));
                string consigFolderName = screensFolderName.Substring(0, visualIconsFolderName.LastIndexOf('\\'));

                int adlibFolderLength = consigFolderName.Length;

                // The +1 skips the backslash that follows the dropped folder.
                String pathToBeReplaced = path.Substring(adlibFolderLength + 1);

                compiledScrPath = Path.Combine(ExecutorFilePathBuilder.CompiledScreensFolderFullPath, pathToBeReplaced);
                return compiledScrPath;
            }

            return compiledScrPath;
        }

        public static string GetFieldSetFolderPath()
        {
            return GalneraHelperManager.GetfieldsetImageFolderPath();
        }

        public static string GetGraphGalneraImagesFolderPath()
        {
            return GalneraHelperManager.GetGraphImagesFolderPath();
        }

        public static MediaElement GetMediaElement(string imagePath, BorderWidthSizeType borderWidthSizeType, ContentControl contentControl)
        {
            // Width and height each lose the border thickness, so a 100-wide control with a Thick
            // border gives 96. With Manual, playback does not start until the caller starts it.
            // new Uri throws on a relative path.
            MediaElement mediaElement = new MediaElement
            {
                Margin = new Thickness(0),
                Height = contentControl.Height - GetOuterLineWidthThickness(borderWidthSizeType),
                Width = contentControl.Width - GetOuterLineWidthThickness(borderWidthSizeType),
                Stretch = Stretch.Fill,
                LoadedBehavior = MediaState.Manual,
                Source = new Uri(imagePath)
            };

            return mediaElement;
        }

        public static double GetOuterLineWidthThickness(BorderWidthSizeType borderWidthSizeType)
        {
            // Any border size other than the three listed stays at 0.
            double outerLineWidthThickness = 0;

            if (borderWidthSizeType == BorderWidthSizeType.ExtraThick)
            {
                outerLineWidthThickness = 5;
            }
            else if (borderWidthSizeType == BorderWidthSizeType.Thick)
            {
                outerLineWidthThickness = 4;
            }
            else if (borderWidthSizeType == BorderWidthSizeType.Medium)
            {
                outerLineWidthThickness = 3;
            }

            return outerLineWidthThickness;
        }
    }
}
