/*
 * Fits a galnera control's size to the proportions of a background image file, and rotates an
 * image file in place. Both methods are static and keep no state: the first reads the image with
 * System.Drawing to get its aspect ratio and passes a new size to the galnera. The second loads
 * the file fully into memory with WPF imaging, rotates it, and overwrites the same path with PNG
 * data.
 */
using System;
using System.IO;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System.Reflection;
using System.Drawing;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls
{
    /// <summary>
   /// Helper class which helps to provide support for Galnera operations.
   /// </summary>
    public class IfFaceGalneraHelper
    {
        /// <summary>
        /// Constructor of IfFaceGalneraHelper class.
        /// </summary>
        public IfFaceGalneraHelper()
        {
        }

        /// <summary>
        ///Resize galnera according to background image.
        /// </summary>
        /// <param name="galnera">IGalneraControlBase object.</param>
        /// <param name="bgImagePath">Background image path as string value.</param>
        public static void AdjustGalneraSizeAccordingtoBgImage(IGalneraControlBase galnera, string bgImagePath)
        {
            // Null, empty or extension-less paths leave the galnera unchanged.
            if (bgImagePath != null && bgImagePath != string.Empty && Path.HasExtension(bgImagePath))
            {
                Image image = null;
                try
                {
                    // Any failure in this block, such as an unreadable file, is logged below and
                    // swallowed, so callers never see an error.
                    image = Image.FromFile(bgImagePath);
                    IfSize galneraSize = galnera.GetGalneraSize();
                    // Height over width as a double; for example, an image 200 wide and 100 high
                    // gives 0.5.
                    double ratio = image.Height / Convert.ToDouble(image.Width);
                    if (ratio < 1)
                    {
                        // Wider-than-tall image: a galnera width of 300 with ratio 0.5 gives 150,
                        // passed as the first argument with the old width 300 as the second.
                        double newWidth = galneraSize.Width * ratio;
                        galnera.SetGalneraSize(newWidth, galneraSize.Width);
                    }
                    else
                    {
                        // Tall or square image: ratio 2 and a galnera height of 400 give 200,
                        // passed after the old height.
                        double newHeight = galneraSize.Height / ratio;
                        galnera.SetGalneraSize(galneraSize.Height, newHeight);
                    }
                }
                catch (Exception ex)
                {
                    //// Minimal changes added to log the exception
                    PlatformDiagnosticLogger.Instance.Logger.Error(MethodInfo.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                }
                finally
                {
                    // Disposing releases the file handle that Image.FromFile keeps open.
                    if (image != null)
                    {
                        image.Dispose();
                    }

                    image = null;
                }
            }
        }

        /// <summary>
        /// Method to rotate image 
        /// </summary>
        /// <param name="imgAngle">Angle to Rotate</param>
        /// <param name="backgroundImagePath">Path of Backgrouund Image</param>
        public static void RotateImageSavedInFile(double imgAngle, string backgroundImagePath)
        {
            if (File.Exists(backgroundImagePath))
            {
                System.Windows.Controls.Image loadedImg = new System.Windows.Controls.Image();
                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                // OnLoad reads the whole file during EndInit, so the handle is closed before the
                // file is overwritten below. IgnoreImageCache stops a cached copy of the same URI
                // from an earlier call being reused.
                bi.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bi.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.IgnoreImageCache;
                // The Uri constructor needs an absolute path here.
                bi.UriSource = new Uri(Path.GetFullPath(backgroundImagePath));
                bi.EndInit();
                loadedImg.Source = bi as System.Windows.Media.ImageSource;
                
                // TransformedBitmap accepts only rotations in multiples of 90 degrees, and other
                // angles throw.
                System.Windows.Media.Imaging.TransformedBitmap rotatedPic = new System.Windows.Media.Imaging.TransformedBitmap(new System.Windows.Media.Imaging.CachedBitmap(loadedImg.Source as System.Windows.Media.Imaging.BitmapSource, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad), new System.Windows.Media.RotateTransform(imgAngle));

                System.Windows.Media.Imaging.PngBitmapEncoder pngEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                pngEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(rotatedPic));
                // The output is always PNG, whatever the file's extension, and File.Create
                // truncates the existing file.
                using (FileStream stream = File.Create(backgroundImagePath))
                {
                    pngEncoder.Save(stream);
                    stream.Close();
                }
            }
        }
    }
}
