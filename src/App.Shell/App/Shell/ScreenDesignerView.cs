/*
 * Hosts the designer's open screens as tabs, one ScreenDesignerView2 each, beside a docked galnera
 * catalog and a docked grid for a galnera's configuration, all through one lazily created shared
 * instance. The selected tab is the active screen. OnActiveWindowChanged copies that screen to the
 * screen manager and sets the main window's edit buttons again, and most commands and mouse
 * handlers end by calling it. Galneras arrive by dragging from the catalog. Preview mouse handlers
 * on the tab group select and move them, sharing drag state from press through move to release,
 * and undo and redo requests come back from the undo manager to the screen that owns the galnera.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Divelements.SandDock;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Layout;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer.ControlResize;
using EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer.ControlRotate;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// The host of the open screens, one shared instance in the main window's content grid: a tab
    /// group with one ScreenDesignerView2 a screen (the selected tab is the active screen), the
    /// galnera catalog to drag from, and the grid where a galnera shows its configuration. It
    /// carries the designer commands to the active screen and the undo and redo requests to the
    /// screen they concern.
    /// </summary>
    public sealed class ScreenDesignerView : UserControl, ISNETUserControl
    {
        /// <summary>
        /// Name of the bottom layer that OpenScreen gives a screen with no layers; it sits at index
        /// 0 with z-index 0.
        /// </summary>
        const string BackgroundLayerName = "Background & Drawings";
        /// <summary>
        /// Set on the first GetSharedInstance call; the constructor is private, so every caller,
        /// ScreenContext included, reaches the open screens through this one object.
        /// </summary>
        static ScreenDesignerView sharedInstance;
        /// <summary>
        /// Holds the configuration a galnera shows on a double click; it is cleared before each
        /// show and when Unload succeeds.
        /// </summary>
        readonly Grid configurationGrid = new Grid();
        readonly ListBox catalog = new ListBox();
        /// <summary>
        /// Pointer position at the press or the last move, in layerGrid coordinates; each move
        /// shifts the selection by the difference from it and then replaces it, so the small shifts
        /// add up to the whole movement.
        /// </summary>
        Point dragStart;
        /// <summary>
        /// True from a press on an already selected galnera until release, or until a move finds
        /// the button up or a thumb resizing or rotating.
        /// </summary>
        bool isDragging;
        /// <summary>
        /// Set by the first move of a drag, so the move's undo entry is registered once per drag
        /// and OnViconMouseUp can tell a move from a click.
        /// </summary>
        bool hasMoved;

        ScreenDesignerView()
        {
            DocumentWindowGroup = new WindowGroup();
            DocumentWindowGroup.SelectionChanged += OnDocumentSelectionChanged;
            // Preview events on the tab group let this host see presses and moves on galneras in
            // every tab before the controls inside handle them.
            DocumentWindowGroup.PreviewMouseLeftButtonDown += OnViconMouseDown;
            DocumentWindowGroup.PreviewMouseMove += OnViconMouseMove;
            // The catalog lists galnera codes; OnCatalogMouseMove turns the selected one into the
            // int that OnScreenDrop reads.
            catalog.ItemsSource = GalneraManager.Instance.GalneraCodes;
            catalog.PreviewMouseMove += OnCatalogMouseMove;
            ToolboxWindow = new DockableWindow { Child = catalog, Width = 160 };
            var dockPanel = new DockPanel();
            // the galneras title the window that holds their configuration through the grid's scroll viewer
            var configurationWindow = new DockableWindow { Child = new ScrollViewer { Content = configurationGrid }, Width = 240 };
            DockPanel.SetDock(ToolboxWindow, Dock.Left);
            DockPanel.SetDock(configurationWindow, Dock.Right);
            dockPanel.Children.Add(ToolboxWindow);
            dockPanel.Children.Add(configurationWindow);
            // Added last, the tab group fills the room the left and right panes leave, since a
            // DockPanel fills its last child by default.
            dockPanel.Children.Add(DocumentWindowGroup);
            Content = dockPanel;
            // These undo manager events reach only this one shared instance, which applies them to
            // whichever open screen they concern.
            UndoRedoManager.Instance.ProcessUndoRedoOperation += OnProcessUndoRedoOperation;
            UndoRedoManager.Instance.BringScreenInFocus += OnBringScreenInFocus;
        }

        public WindowGroup DocumentWindowGroup { get; private set; }

        public DockableWindow ToolboxWindow { get; private set; }

        public static ScreenDesignerView GetSharedInstance()
        {
            return sharedInstance ?? (sharedInstance = new ScreenDesignerView());
        }

        /// <summary>
        /// Opens the screen in a tab of its own, or brings its tab forward when it is open already.
        /// A screen without layers gets the background and drawings layer and one layer above it.
        /// </summary>
        public bool OpenScreen(Screen screen, bool isNewScreen)
        {
            // Screens are matched by ScreenId, so opening one that already has a tab only brings
            // that tab forward.
            if (FindViewForScreen(screen.ScreenId) == null)
            {
                // Example: a screen with no layers gets the background layer at index 0 and "Layer
                // 1" at index 1. Last() then makes "Layer 1" active, so new galneras go above the
                // background.
                if (screen.ScreenLayers.Count == 0)
                {
                    screen.ScreenLayers.Add(new Layer { LayerName = BackgroundLayerName, ZIndex = 0 });
                    screen.ScreenLayers.Add(new Layer { LayerName = "Layer 1", ZIndex = 1 });
                }
                if (screen.ActiveLayer == null)
                {
                    screen.ActiveLayer = screen.ScreenLayers.Last();
                }
                // The view gets this host's drop, insert and mouse-up handlers, so drops and
                // clicks on its canvases come back to the methods below.
                var view = new ScreenDesignerView2(screen, OnScreenDrop, AddViconToCanvas, OnViconMouseUp, isNewScreen, true);
                // The tag holds the screen name that SelectScreenByTag matches; removal in
                // CloseScreenView goes by the child view instead.
                DocumentWindowGroup.Windows.Add(new DocumentWindow { Child = view, Title = screen.Name, Tag = screen.Name });
                // Removed again in CloseScreenView, so selection changes set the edit buttons only
                // while the screen has a tab.
                screen.GetSelectedViscons().CollectionChanged += OnSelectedVisconsChanged;
            }
            // Runs for new and already open screens alike; the method returns true in both cases.
            SetActiveScreen(screen);
            return true;
        }

        public Screen GetActiveScreen()
        {
            ScreenDesignerView2 view = GetActiveView();
            return view == null ? null : view.CurrentScreen;
        }

        /// <summary>
        /// Brings the screen's tab forward; null (or a screen that is not open) leaves no screen active.
        /// </summary>
        public void SetActiveScreen(Screen screen)
        {
            // The tab is found by comparing the Screen object itself, unlike FindViewForScreen's
            // id match, so another object with the same id finds no tab.
            DockableWindow window = screen == null ? null : DocumentWindowGroup.Windows.FirstOrDefault(w => (w.Child as ScreenDesignerView2).CurrentScreen == screen);
            if (window != null)
            {
                window.Open(WindowOpenMethod.OnScreenActivate);
            }
            else
            {
                DocumentWindowGroup.SelectedItem = null;
            }
            // The screen manager is told of a screen only when its tab was found; otherwise it
            // gets null, matching the cleared tab selection.
            ScreenManager.Instance.ActiveScreen = window == null ? null : screen;
        }

        public ScreenDesignerView2 FindViewForScreen(long screenId)
        {
            // Null when no tab shows the screen; OpenScreen and ScreenContext.CompileScreen use
            // that null to decide whether a view must be opened.
            return DocumentWindowGroup.Windows.Select(w => w.Child as ScreenDesignerView2).FirstOrDefault(v => v.CurrentScreen.ScreenId == screenId);
        }

        /// <summary>
        /// Brings forward the tab of the screen, else the tab of the master screen whose background it uses.
        /// </summary>
        public void SelectScreenByTag(string masterName, string screenName)
        {
            // The screen's own tab wins; with neither it nor the master open, nothing changes.
            // Equals(object, object) also copes with windows whose tag is null.
            DockableWindow window = DocumentWindowGroup.Windows.FirstOrDefault(w => Equals(w.Tag, screenName)) ?? DocumentWindowGroup.Windows.FirstOrDefault(w => Equals(w.Tag, masterName));
            if (window != null)
            {
                window.Open(WindowOpenMethod.OnScreenActivate);
            }
        }

        /// <summary>
        /// Closes the screen's tab, offering to save it first when it has changes; false when the user cancels.
        /// </summary>
        public bool CloseScreenView(Screen screen)
        {
            // A null screen or one without a tab has nothing to close and counts as closed.
            ScreenDesignerView2 view = screen == null ? null : FindViewForScreen(screen.ScreenId);
            if (view == null)
            {
                return true;
            }
            if (screen.IsDirty)
            {
                // Yes saves into the current project and No drops the changes; both clear IsDirty.
                // Cancel returns false and leaves the tab, the screen and its undo entries
                // untouched.
                WELDATECMessageBoxResult result = EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Save changes to the screen?"), screen.Name, MessageBoxButtons.YesNoCancel, MessageBoxImage.Question, Application.Current.MainWindow, DefaultMessageBoxButton.Yes);
                if (result == WELDATECMessageBoxResult.Cancel)
                {
                    return false;
                }
                if (result == WELDATECMessageBoxResult.Yes)
                {
                    ScreenManager.Instance.SaveScreen(screen, ProjectManager.Instance.CurrentProjectId);
                }
                screen.IsDirty = false;
            }
            // The view is disposed and its selection handler detached before the screen is
            // unloaded and its undo entries removed; the tab goes last, and OnActiveWindowChanged
            // then takes the active screen from whatever tab is now selected.
            view.Dispose();
            screen.GetSelectedViscons().CollectionChanged -= OnSelectedVisconsChanged;
            ScreenManager.Instance.UnLoadScreen(screen);
            UndoRedoManager.Instance.RemoveUndoRedoEntriesForClosedScreen(screen.ScreenId);
            DocumentWindowGroup.Windows.Remove(DocumentWindowGroup.Windows.First(w => w.Child == view));
            OnActiveWindowChanged();
            return true;
        }

        /// <summary>
        /// Closes every screen; true when the user cancels.
        /// </summary>
        public bool Unload()
        {
            // ToList takes a snapshot because each CloseScreenView removes a window from the
            // collection being walked.
            foreach (ScreenDesignerView2 view in DocumentWindowGroup.Windows.Select(w => w.Child as ScreenDesignerView2).ToList())
            {
                // The first cancel stops the loop: earlier screens are already closed, later ones
                // stay open, and the configuration grid is kept.
                if (!CloseScreenView(view.CurrentScreen))
                {
                    return true;
                }
            }
            ClearConfigurationWindow();
            return false;
        }

        public void ClearConfigurationWindow()
        {
            configurationGrid.Children.Clear();
        }

        /// <summary>
        /// The documents take the room the docked panes leave; pinning or unpinning one changes it.
        /// </summary>
        public void ResizeDocumentsForDock(bool isPinned, bool isToolboxPinned)
        {
            // Only the toolbox follows the pin state; InvalidateMeasure makes the tab group
            // measure again into the room that is left.
            ToolboxWindow.Pinned = isToolboxPinned;
            DocumentWindowGroup.InvalidateMeasure();
        }

        /// <summary>
        /// Like DistributeVertically, this hands the kind to the active view's
        /// AlignViconsVertically; with no tab selected nothing happens.
        /// </summary>
        public void ApplyGalneraOperation(ActionKind kind)
        {
            RunOnActiveView(view => view.AlignViconsVertically(kind));
        }

        public void DistributeVertically(ActionKind kind)
        {
            RunOnActiveView(view => view.AlignViconsVertically(kind));
        }

        /// <summary>
        /// Like DistributeHorizontally, this hands the scope to the active view's
        /// AlignViconsHorizontally.
        /// </summary>
        public void ApplyGalneraCommand(ActionScope scope)
        {
            RunOnActiveView(view => view.AlignViconsHorizontally(scope));
        }

        public void DistributeHorizontally(ActionScope scope)
        {
            RunOnActiveView(view => view.AlignViconsHorizontally(scope));
        }

        public void BringSelectedToFront()
        {
            RunOnActiveView(view =>
            {
                // The undo entry is registered before the order changes and gets its own copy of
                // the selection, so later selection changes do not alter it; undo comes back as
                // REORDER_IN_Z_AXIS in OnProcessUndoRedoOperation.
                UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.REORDER_IN_Z_AXIS, new ObservableCollection<IEditGalnera>(view.CurrentScreen.GetSelectedViscons()));
                view.ChangeViconZOrder(EditAction.Top, 0);
            });
        }

        /// <summary>
        /// Turns the selected galneras to the angle (degrees).
        /// </summary>
        public void RotateSelectedVicons(double angle)
        {
            RunOnActiveView(view =>
            {
                // Registered before the angle is applied, as the other commands do, with a copy of
                // the current selection.
                UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.ROTATE_GALNERA, new ObservableCollection<IEditGalnera>(view.CurrentScreen.GetSelectedViscons()));
                view.SetSelectedViconAngle(angle);
                // Marking the screen dirty makes CloseScreenView offer to save it.
                view.CurrentScreen.IsDirty = true;
            });
        }

        public void DisableRibbonFunctions()
        {
            // When the main window is not a MainWindow2, no buttons are changed.
            var mainWindow = Application.Current.MainWindow as MainWindow2;
            if (mainWindow != null)
            {
                mainWindow.DisableEditFunctions();
            }
        }

        /// <summary>
        /// Makes the selected tab's screen the active one and sets the edit functions for its selection:
        /// paste always, undo and redo when there is something to undo or redo, the rest with a selection.
        /// </summary>
        public void OnActiveWindowChanged()
        {
            ScreenDesignerView2 view = GetActiveView();
            // The screen manager is updated before any return, so it holds null whenever no tab is
            // selected.
            ScreenManager.Instance.ActiveScreen = view == null ? null : view.CurrentScreen;
            var mainWindow = Application.Current.MainWindow as MainWindow2;
            if (view == null || mainWindow == null)
            {
                DisableRibbonFunctions();
                return;
            }
            // Example: with one galnera selected, cut, copy, delete and the layout commands are
            // enabled; with none, only paste and whatever undo or redo the manager allows.
            bool hasSelection = view.HasSelectedVicons();
            // Paste comes first through EnablePasteOnly; each setter below then sets its own
            // button.
            mainWindow.EnablePasteOnly();
            // The undo manager is asked with no screen argument, so these states come from its
            // stack alone and not from the active screen.
            mainWindow.SetUndoEnabled(UndoRedoManager.Instance.CanPerformUndo());
            mainWindow.SetRedoEnabled(UndoRedoManager.Instance.CanPerformRedo());
            mainWindow.SetCutEnabled(hasSelection);
            mainWindow.SetCopyEnabled(hasSelection);
            mainWindow.SetDeleteEnabled(hasSelection);
            mainWindow.SetBringToFrontEnabled(hasSelection);
            mainWindow.SetResizeToLastEnabled(hasSelection);
            mainWindow.SetSameSizeEnabled(hasSelection);
            mainWindow.SetSameAngleEnabled(hasSelection);
            mainWindow.SetStoreSizeReferenceEnabled(hasSelection);
            mainWindow.SetHorizontalAlignEnabled(hasSelection);
            mainWindow.SetCenteringEnabled(hasSelection);
            mainWindow.SetVerticalAlignEnabled(hasSelection);
        }

        ScreenDesignerView2 GetActiveView()
        {
            var window = DocumentWindowGroup.SelectedItem as DockableWindow;
            // Null when no tab is selected or the selected item is not a DockableWindow.
            return window == null ? null : window.Child as ScreenDesignerView2;
        }

        void RunOnActiveView(System.Action<ScreenDesignerView2> action)
        {
            ScreenDesignerView2 view = GetActiveView();
            if (view != null)
            {
                // After the action the edit buttons are set again, since the action may change the
                // selection or the undo stack.
                action(view);
                OnActiveWindowChanged();
            }
        }

        /// <summary>
        /// Cut, copy, paste, delete and their undo change the selection: the edit functions follow it.
        /// </summary>
        void OnSelectedVisconsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnActiveWindowChanged();
        }

        void OnDocumentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from list and combo boxes inside a tab; only the tab
            // group's own change may switch the active screen.
            if (e.OriginalSource == DocumentWindowGroup)
            {
                OnActiveWindowChanged();
            }
        }

        void AddViconToCanvas(IfFaceWPFCanvas canvas, GalneraControlIfFaceBase galnera, int index)
        {
            // The index is clamped to the end. Example: index 7 on a canvas with 3 children
            // inserts at 3, which is what a restored galnera with a stale saved index needs.
            canvas.Children.Insert(System.Math.Min(index, canvas.Children.Count), galnera);
        }

        void OnCatalogMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && catalog.SelectedItem != null)
            {
                // The payload is typed int, the only data OnScreenDrop accepts; DoDragDrop returns
                // when the drag ends.
                DragDrop.DoDragDrop(catalog, new DataObject(typeof(int), System.Convert.ToInt32(catalog.SelectedItem)), DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// A galnera dragged from the catalog: placed where it is dropped, at the reference size of the
        /// layout manager when one is set, selected, and undoable.
        /// </summary>
        void OnScreenDrop(object sender, DragEventArgs e)
        {
            var canvas = sender as IfFaceWPFCanvas;
            ScreenDesignerView2 view = GetActiveView();
            // Drops without an int payload, outside a canvas or with no active tab are ignored.
            if (canvas == null || view == null || !e.Data.GetDataPresent(typeof(int)))
            {
                return;
            }
            int code = (int)e.Data.GetData(typeof(int));
            var galnera = GalneraManager.Instance.GetGalnera(code) as GalneraControlIfFaceBase;
            // Each layer canvas carries its Layer as DataContext, which also yields the galnera's
            // layer index below.
            var layer = canvas.DataContext as Layer;
            if (galnera == null || layer == null)
            {
                return;
            }
            Screen screen = view.CurrentScreen;
            Point point = e.GetPosition(canvas);
            Project project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
            // The drop point is taken in canvas coordinates, and the layer index is the layer's
            // position in ScreenLayers.
            galnera.Initialize(WELDATECUniqueIDGen.GetUniqueID(), screen.ScreenId, project, code, new IfPoint { X = point.X, Y = point.Y }, screen.ScreenLayers.IndexOf(layer), null, canvas, galnera.GetGalneraIdentityCode(), false);
            IfSize size = LayoutManager.Instance.ReferenceGalneraSize;
            // A zero width or height means no reference size is stored, and the galnera keeps its
            // own size.
            if (size.Height != 0 && size.Width != 0)
            {
                galnera.SetGalneraSize(size.Height, size.Width);
            }
            // When the layer refuses the galnera, nothing is added, the screen stays clean and no
            // undo entry is made.
            if (view.IsViconAllowedOnLayer(layer, null, galnera))
            {
                AddViconToCanvas(canvas, galnera, canvas.Children.Count);
                layer.AddChildScreenElement(galnera);
                screen.IsDirty = true;
                // The new galnera becomes the only selection, so the undo entry below holds just
                // that galnera.
                screen.DeSelectAllViscons();
                screen.SelectGalnera(galnera as IEditGalnera);
                UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.ADD_GALNERA, new ObservableCollection<IEditGalnera>(screen.GetSelectedViscons()));
                OnActiveWindowChanged();
            }
        }

        static GalneraControlIfFaceBase FindGalnera(object source)
        {
            // The walk goes up through the visual tree for Visuals and the logical tree otherwise,
            // for example from a text Run, until it reaches a galnera or the root.
            var element = source as DependencyObject;
            while (element != null && !(element is GalneraControlIfFaceBase))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as GalneraControlIfFaceBase;
        }

        /// <summary>
        /// A press on a selected galnera starts moving the selection (not while a thumb of its frame resizes or
        /// rotates it); a double click shows the galnera's configuration.
        /// </summary>
        void OnViconMouseDown(object sender, MouseButtonEventArgs e)
        {
            ScreenDesignerView2 view = GetActiveView();
            GalneraControlIfFaceBase galnera = FindGalnera(e.OriginalSource);
            if (view == null || galnera == null)
            {
                return;
            }
            // A double click shows the configuration and starts no drag.
            if (e.ClickCount == 2)
            {
                ClearConfigurationWindow();
                galnera.ShowGalneraConfigurationWindow(configurationGrid);
                return;
            }
            // A press on an unselected galnera starts no drag; OnViconMouseUp then decides the
            // selection.
            isDragging = view.CurrentScreen.GetSelectedViscons().Contains(galnera as IEditGalnera);
            hasMoved = false;
            // Taken in layerGrid coordinates so moves over any layer canvas are measured in the
            // same space.
            dragStart = e.GetPosition(view.layerGrid);
        }

        void OnViconMouseMove(object sender, MouseEventArgs e)
        {
            ScreenDesignerView2 view = GetActiveView();
            // Any of these ends the drag until the next press, so releasing a resize or rotation
            // thumb cannot turn into a move.
            if (!isDragging || view == null || e.LeftButton != MouseButtonState.Pressed
                || ResizeThumb.IsResizingInProgress || RotateThumb.IsRotationInProgress)
            {
                isDragging = false;
                return;
            }
            Point point = e.GetPosition(view.layerGrid);
            if (!hasMoved)
            {
                // Registered once, before any galnera moves; the refresh then lets the Undo button
                // follow the new entry.
                UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.MOVE_GALNERA, new ObservableCollection<IEditGalnera>(view.CurrentScreen.GetSelectedViscons()));
                hasMoved = true;
                OnActiveWindowChanged();
            }
            foreach (IEditGalnera galnera in view.CurrentScreen.GetSelectedViscons())
            {
                // Example: dragStart (100, 50) and pointer (104, 47) move every selected galnera
                // by (4, -3); the layerGrid height and width go along as bounds.
                galnera.MoveGalnera(new IfPoint { X = point.X - dragStart.X, Y = point.Y - dragStart.Y }, view.layerGrid.Height, view.layerGrid.Width);
            }
            dragStart = point;
            view.CurrentScreen.IsDirty = true;
        }

        /// <summary>
        /// A click selects the galnera under the pointer (with Ctrl: adds it to or takes it from the
        /// selection); a click on no galnera clears the selection. The end of a move selects nothing.
        /// </summary>
        void OnViconMouseUp(object sender, MouseButtonEventArgs e)
        {
            ScreenDesignerView2 view = GetActiveView();
            // Read before isDragging is cleared, since every release clears it.
            bool moved = isDragging && hasMoved;
            isDragging = false;
            if (view == null || moved)
            {
                // A release that ends a move keeps the moved selection as it is.
                return;
            }
            GalneraControlIfFaceBase galnera = FindGalnera(e.OriginalSource);
            if (galnera == null)
            {
                view.CurrentScreen.DeSelectAllViscons();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // Only Ctrl on its own toggles; Ctrl with Shift fails this equality and acts as a
                // plain click.
                view.ToggleViconSelectionInGroup(galnera as IEditGalnera);
            }
            else
            {
                view.CurrentScreen.DeSelectAllViscons();
                view.CurrentScreen.SelectGalnera(galnera as IEditGalnera);
            }
            OnActiveWindowChanged();
        }

        void OnBringScreenInFocus(long screenId)
        {
            Screen screen = ScreenManager.Instance.GetScreen(screenId);
            // Screens without a tab are not reopened; the request is ignored.
            if (screen != null && FindViewForScreen(screenId) != null)
            {
                SetActiveScreen(screen);
                OnActiveWindowChanged();
            }
        }

        /// <summary>
        /// Carries out an undo or redo on the galnera's screen: removes a galnera, puts a removed one
        /// back where it stood, or moves one in the z-order.
        /// </summary>
        void OnProcessUndoRedoOperation(object sender, ActionEnum action, GalneraSpecificActionParams galneraSpecificActionParams)
        {
            var galnera = galneraSpecificActionParams.Galnera as GalneraControlIfFaceBase;
            // A request for a galnera of another type or on a screen without a tab is ignored.
            ScreenDesignerView2 view = galnera == null ? null : FindViewForScreen(galnera.GetScreenID());
            if (view == null)
            {
                return;
            }
            switch (action)
            {
                case ActionEnum.REMOVE_GALNERA:
                    // The galnera is removed through the view's delete path as a one-item
                    // collection.
                    view.DeleteSelectedVicons(new ObservableCollection<IEditGalnera> { galnera as IEditGalnera }, false);
                    break;
                case ActionEnum.ADD_GALNERA:
                    RestoreVicon(view, galnera);
                    break;
                case ActionEnum.REORDER_IN_Z_AXIS:
                    // Only this galnera is selected, so the custom reorder moves it to the stored
                    // index alone.
                    view.CurrentScreen.DeSelectAllViscons();
                    view.CurrentScreen.SelectGalnera(galnera as IEditGalnera);
                    view.ChangeViconZOrder(EditAction.Custom, (int)galneraSpecificActionParams.ActionParameter);
                    break;
            }
            OnActiveWindowChanged();
        }

        void RestoreVicon(ScreenDesignerView2 view, GalneraControlIfFaceBase galnera)
        {
            var parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
            GalneraControlIfFaceBase parentGalnera = galnera.ParentGalnera;
            // The saved layer index picks the layer; a galnera in a container goes back on the
            // container's child canvas, any other on that layer's canvas.
            Layer layer = view.CurrentScreen.ScreenLayers[galnera.GalneraBaseHelper.LayerIndex];
            IfFaceWPFCanvas canvas = parentGalnera != null ? (parentGalnera as IContainerGalnera).GetChildIfFaceCanvas() as IfFaceWPFCanvas : view.LayerCanvases[galnera.GalneraBaseHelper.LayerIndex];
            // The saved position is clamped on insert into both the canvas and the collection.
            // Example: index 5 with 2 elements present inserts at 2.
            int index = parameter.GalneraIndexInParentCollection;
            // The backed-up resource parameters are restored before the galnera returns to the
            // canvas.
            galnera.RestoreBackUpResourceParameters();
            AddViconToCanvas(canvas, galnera, index);
            if (parentGalnera != null)
            {
                parentGalnera.ContentViscons.Insert(System.Math.Min(index, parentGalnera.ContentViscons.Count), galnera);
            }
            else
            {
                layer.ScreenElements.Insert(System.Math.Min(index, layer.ScreenElements.Count), galnera);
            }
            view.CurrentScreen.IsDirty = true;
        }
    }
}
