/*
 * Walks the WPF visual tree to find the galnera control, container galnera or canvas that encloses
 * a given element. Upward searches call VisualTreeHelper.GetParent step by step until they meet a
 * GalneraControlIfFaceBase or a DockableWindow. The downward search is a depth-first scan for the
 * first child of a requested type. GetParentGalneraCanvas uses both: it climbs to the nearest
 * galnera and then searches inside it for an IfFaceWPFCanvas, falling back to the layer canvas
 * under the dock window. One shared instance is kept in ITraversalHelper._Instance.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using Divelements.SandDock;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase
{
    public class WPFTraversalHelper : ITraversalHelper
    {
        public WPFTraversalHelper()
            : base()
        {
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on later
        /// calls.
        /// </summary>
        public static ITraversalHelper CreateInstance()
        {
            if (ITraversalHelper._Instance == null)
            {
                ITraversalHelper._Instance = new WPFTraversalHelper();
            }
            return ITraversalHelper._Instance;
        }
        public override object GetParentGalneraCanvas(object oChildGalnera)
        {
            UIElement uiElement = oChildGalnera as UIElement;
            Canvas canvas = null;
            GalneraControlIfFaceBase parentGalnera = null;

            UIElement oUIElement = uiElement;
            while (uiElement != null)
            {
                // The parent is taken before the type test, so the input element is never returned
                // as its own galnera; a parent that is not a UIElement ends the walk.
                uiElement = VisualTreeHelper.GetParent(uiElement) as UIElement;
                parentGalnera = uiElement as GalneraControlIfFaceBase;

                if (parentGalnera != null)
                {
                    // The result is the first IfFaceWPFCanvas found depth-first inside the
                    // galnera, or null if it holds none.
                    canvas = this.GetChildOfType<IfFaceWPFCanvas>(parentGalnera);
                    break;
                }
            }
            // The fallback runs only when no galnera ancestor was found, and it passes the
            // original element because uiElement is null by this point.
            if (parentGalnera == null)
            {
                canvas = GetParentLayerCanvas(oUIElement) as Canvas;
            }
            return canvas;
        }
        /// <summary>
        ///  Get parent canvas of layer canvas, Container visicon Canvis belong  to layer canvas .
        /// </summary>
        /// <param name="oChildGalnera">Galnera or Canvis.</param>
        /// <returns>An object that containen Galnera or Canvis.</returns>
        public override object GetParentLayerCanvas(object oChildGalnera)
        {
            DependencyObject tmpDepObj = oChildGalnera as DependencyObject;
            DependencyObject prevDepp = null;

            Canvas preCanvas = tmpDepObj as Canvas;
            Canvas retCanvas = null;

            DockableWindow tmpDocable = null;

            while (tmpDepObj != null)
            {
                prevDepp = VisualTreeHelper.GetParent(tmpDepObj);
                tmpDocable = prevDepp as DockableWindow;
                // preCanvas keeps the most recent Canvas seen on the way up, so when the
                // DockableWindow is reached it holds the canvas closest to the window. For
                // example, element, Canvas A, Canvas B, DockableWindow returns B. If the start is
                // itself a Canvas and no canvas lies above it, the start is returned.
                preCanvas = prevDepp as Canvas != null ? prevDepp as Canvas : preCanvas;

                if (tmpDocable != null)
                {
                    retCanvas = preCanvas;
                    break;
                }

                tmpDepObj = prevDepp;
            }

            // Null when no DockableWindow ancestor exists, even if canvases were passed on the way
            // up.
            return retCanvas;
        }

        public override T GetChildOfType<T>(object oDepObj)
        {
            DependencyObject depObj = oDepObj as DependencyObject;
            if (depObj == null) { return null; }

            // The search is pre-order: each child is tested before its own descendants, and the
            // first match wins. A match deep under child 0 is therefore returned ahead of a direct
            // match at child 1.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {

                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                T result = (child as T) ?? this.GetChildOfType<T>(child);

                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Get parent galnera, ifface, PL base.
        /// </summary>
        /// <returns>An object that containen parent galnera, ifface, PL base.</returns>
        public override object GetParentGalnera(object oChildGalnera)
        {
            UIElement uiElement = oChildGalnera as UIElement;
            UIElement parentGalnera = null;
            UIElement prevUIElement = null;

            while (uiElement != null)
            {
                // The loop stops at the first galnera ancestor, or returns null once a parent is
                // null or not a UIElement.
                prevUIElement = VisualTreeHelper.GetParent(uiElement) as UIElement;
                parentGalnera = prevUIElement as GalneraControlIfFaceBase;
                if (parentGalnera != null)
                {
                    break;
                }
                uiElement = prevUIElement;
            }

            return parentGalnera;
        }



        /// <summary>
        ///  Get parent galnera, ifface and set it's isContainer property is true, include of ifface, ifFacePL layer canvas.
        ///  We can look for, from small structure to big structure.
        ///  Ex><Used>
        ///  ifFace
        ///      Ado_DBMSGalnera
        ///          Ado_TableGalnera
        ///          </Used>
        /// 
        ///         
        ///  ifFace
        ///       ifFaceCanvas
        ///            Ado_DBMSGalnera
        ///             ifFaceCanvas
        ///               Ado_DBMS_Cmd
        ///                    Ado_Table
        ///
        ///  LayerCanvas
        ///      ifFaceGalnera
        ///           ifFaceCanvas
        ///              <Used>Test_Galnera</Used>
        /// </summary>
        public override object GetParentContainerGalnera(object oChildGalnera)
        {
            UIElement uiElement = oChildGalnera as UIElement;
            GalneraControlIfFaceBase retGalneraBase = null;

            // The walk starts from the nearest galnera above the input, not the input itself. It
            // then climbs from galnera to galnera until one reports being a container, and returns
            // null if none does.
            GalneraControlIfFaceBase preGalnera = this.GetParentGalnera(uiElement) as GalneraControlIfFaceBase;
            while (preGalnera != null)
            {

                if (preGalnera.GetIsContainerGalnera() == true)
                {
                    retGalneraBase = preGalnera;
                    break;
                }
                preGalnera = this.GetParentGalnera(preGalnera) as GalneraControlIfFaceBase;



            }
            return retGalneraBase;
        }

    }
}
