/*
 * Hosts a screen editor view that builds one canvas per layer of the given screen and rebuilds the
 * screen's visual elements (galneras) from their serializable form. It also offers zoom, clipboard
 * copy, cut and paste, delete, z-order, alignment and resizing for the screen's current selection.
 * Both loading and pasting go through AddSerializableVicon, which initializes each element, places
 * it through the injected add handler and recurses into container contents. Clipboard data is an
 * XML-serialized collection of serializable galneras, and the paste position and drag reference
 * point are shared placement state that copy and clear reset. Selection, the dirty flag and cut
 * state live on the Screen, undo goes to UndoRedoManager, and DetachHandlers unhooks events and
 * empties the layers on teardown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Layout;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.Common.Convertors;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell {
public sealed partial class ScreenDesignerView2 : UserControl, INotifyPropertyChanged, IDisposable {
	/// <summary>
	/// Items for the zoom combo box. The last entry is not a number, and ApplyZoom and
	/// OnZoomSelectionChanged find it by position (last index or index 4) rather than by text, so
	/// any new level must be inserted before it.
	/// </summary>
	static readonly List<string> zoomLevels = new List<string>() { "100%",	"75%", "50%", "25%", "Fit to Page" };
	/// <summary>
	/// Sets up the shared placement state once per type: each paste moves the next position by
	/// (10,10), pasted elements are first placed at (20,20), and the drag reference starts at
	/// (0,0), which AddSerializableVicon reads as not yet captured.
	/// </summary>
	static ScreenDesignerView2() {
		pasteOffsetStep = new Vector(10, 10);
		var point = new IfPoint();
		point.X = 20;
		point.Y = 20;
		pasteStartPosition = new IfPoint(point);
		point.X = 0;
		point.Y = 0;
		dragReferencePoint = new IfPoint(point);
		DragOrigin = new Point();
	} 
	/// <summary>
	/// Remembers the answer to the last load-error box; once the user picks YesToAll, later
	/// failures in AddSerializableVicon are only logged and no further box is shown for this view.
	/// </summary>
	WELDATECMessageBoxResult loadErrorResult= WELDATECMessageBoxResult.No;
	/// <summary>
	/// Callback that places a galnera on a canvas at a child index; the view calls it for every
	/// element it creates, on load of a new screen's background and on every paste.
	/// </summary>
	public delegate void LayerDropHandler(IfFaceWPFCanvas canvas, GalneraControlIfFaceBase galnera, int index);
	/// <summary>
	/// Public and static, so one value is shared by all views; in this class it is only read, as
	/// the anchor for elements placed in Undelete mode.
	/// </summary>
	public static Point DragOrigin;
	static Vector pasteOffsetStep;
	static IfPoint pasteStartPosition;
	/// <summary>
	/// Target position for the next Paste or Add element; it starts at (10,10), grows by
	/// pasteOffsetStep after each placed element, and goes back to (10,10) in ResetPasteOffset.
	/// </summary>
	Point pastePosition;
	/// <summary>
	/// Static, so all views share it; (0,0) means no reference yet, and the first Undelete element
	/// then stores its own left and top here.
	/// </summary>
	static IfPoint dragReferencePoint;
	Screen currentScreen;
	/// <summary>
	/// Kept for the life of the view and cleared in DetachHandlers; every placed element goes
	/// through it.
	/// </summary>
	LayerDropHandler addViconHandler;
	
	/// <summary>
	/// Kept so UnloadLayers can detach the same handler it attached to the non-background canvases.
	/// </summary>
	DragEventHandler dropHandler;

	/// <summary>
	/// Stored before LoadLayers runs, which attaches it to each layer canvas, and used again by
	/// UnloadLayers to remove it.
	/// </summary>
	public MouseButtonEventHandler ViconMouseUpHandler;
	public event PropertyChangedEventHandler PropertyChanged;
	/// <summary>
	/// One canvas per screen layer in the same order as CurrentScreen.ScreenLayers, so a layer's
	/// index in ScreenLayers selects its canvas here.
	/// </summary>
	List<IfFaceWPFCanvas> layerCanvases;
	/// <summary>
	/// Both grid properties raise PropertyChanged through SetProperty, so bindings on the overlay
	/// grid, whose DataContext is this view, follow changes made by UpdateGridCellSize.
	/// </summary>
	public Rect GridViewPort { get { return gridViewPort; } set { SetProperty(ref gridViewPort, value); } }
	public double GridCellSizeInPixels { get { return gridCellSizeInPixels; } set { SetProperty(ref gridCellSizeInPixels, value); } }
	/// <summary>
	/// Hidden rather than Collapsed keeps the overlay's space in layout while it is not shown.
	/// </summary>
	public void SetOverlayVisibility(bool show) {
		if (show) {
			overlayGrid.Visibility = Visibility.Visible;
		} else{
			overlayGrid.Visibility = Visibility.Hidden;
		}
	}
	
	public double ScaleZoomX { get { return scaleZoomX; } set { SetProperty(ref scaleZoomX, value); } }
	public double ScaleZoomY { get { return scaleZoomY; } set { SetProperty(ref scaleZoomY, value); } }
	double scaleZoomX;
	double scaleZoomY;
	/// <summary>
	/// The combo box's editable text part, looked up from its template on each text change and
	/// key-up; it stays null until one of those has run.
	/// </summary>
	TextBox zoomTextBox;
	/// <summary>
	/// Stores the screen and handlers before InitializeComponent, then sizes the design border and
	/// loads layers, which needs both the XAML parts and the stored handlers. The screen becomes
	/// the DataContext for the whole view while the overlay grid gets the view itself.
	/// </summary>
	public ScreenDesignerView2(Screen screen, DragEventHandler dropHandler, LayerDropHandler addViconHandler, MouseButtonEventHandler viconMouseUpHandler, bool isNewScreen, bool showOverlay) {
		LayerCanvases = new List<IfFaceWPFCanvas>();
		CurrentScreen = screen;
		this.addViconHandler = addViconHandler;
		ViconMouseUpHandler = viconMouseUpHandler;
		this.dropHandler = dropHandler;
		InitializeComponent();
		SetOverlayVisibility(showOverlay);
		// A project must be open, as its size is read directly from the returned project.
		var project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
		projectBorder.Height = project.ProjectHeightInPixels;
		projectBorder.Width = project.ProjectWidthInPixels;
		LoadLayers(isNewScreen);
		DataContext = CurrentScreen;
		overlayGrid.DataContext = this;
		zoomComboBox.ItemsSource = zoomLevels;
		// Same start value that ResetPasteOffset restores.
		pastePosition = new Point(10, 10);
		// Attached in code so DetachHandlers can remove this exact handler.
		zoomComboBox.PreviewKeyUp += OnZoomPreviewKeyUp;
	} 
	public List<IfFaceWPFCanvas> LayerCanvases { get { return layerCanvases; } set { layerCanvases = value; } }																				
	Rect gridViewPort;
	double gridCellSizeInPixels;
	public Screen CurrentScreen { get { return currentScreen; } set { currentScreen = value; } }
	/// <summary>
	/// Before any zoom text change or key-up has located the editable text box this returns an
	/// empty string.
	/// </summary>
	public string GetZoomText() {
		if (zoomTextBox != null) {
			return zoomTextBox.Text;
		}
		return string.Empty;
	}
	/// <summary>
	/// Accepts text such as "75%" or "75": everything from the first '%' is cut off and the rest
	/// parsed as a percentage applied to both axes, e.g. "75%" -&gt; 75 -&gt; scale 0.75. Empty
	/// text does nothing; unparsable text does nothing unless it equals the last zoom level, which
	/// runs fit-to-screen.
	/// </summary>
	public void ApplyZoom(string item){
		if (item == string.Empty) {
			return;
		}
		// Keeps the text as it came in, '%' included, so the combo box shows it unchanged after
		// the number is stripped for parsing.
		string fourCharcterPercentageString = item;
		if (item.Contains("%")) {
			item = item.Remove(item.IndexOf('%'));
		}
		double percentage;
		if (!double.TryParse(item, out percentage)) {
			if (item == zoomLevels[zoomLevels.Count - 1]) {
				OnFitToScreenClick(this, null);
			}
			return;
		}
		var scaleX=percentage/100.0;
		var scaleY = percentage/100.0;
		zoomTransform.ScaleX = scaleX;
		zoomTransform.ScaleY = scaleY;
		if (zoomTextBox!=null){
			zoomComboBox.Text = string.Copy(fourCharcterPercentageString);
		} else {
			zoomComboBox.Text = fourCharcterPercentageString;
		}
	}
	/// <summary>
	/// Looks up the editable text box and tries to select the zoom level matching the typed text.
	/// If setting SelectedValue throws, the characters added by the first change are removed again
	/// and the caret is put back where it was, undoing that edit.
	/// </summary>
	void OnZoomTextChanged(object sender, TextChangedEventArgs e) {
		zoomTextBox = zoomComboBox.Template.FindName("PART_EditableTextBox", zoomComboBox) as TextBox;
		try
		{
			zoomComboBox.SelectedValue = zoomTextBox.Text;
		}
		catch
		{
			var textChange = e.Changes.First();
			int caretIndex = zoomTextBox.CaretIndex ;
			if (caretIndex <= zoomTextBox.Text.Length)
			{
				zoomComboBox.Text = zoomComboBox.Text.Remove(textChange.Offset, textChange.AddedLength);
			}
			
			zoomTextBox.CaretIndex = caretIndex;
			e.Handled = true;
		}
	}
	
	/// <summary>
	/// Only Delete, Return, Backspace and unmodified digit keys are processed, digits only while
	/// IsZoomTextWithinLimit holds; any other key is marked handled and nothing else happens. Text
	/// that is not digits with an optional trailing '%' is replaced by the selected value, or
	/// cleared when nothing is selected.
	/// </summary>
	void OnZoomPreviewKeyUp(object sender, KeyEventArgs e) {
		zoomTextBox = zoomComboBox.Template.FindName("PART_EditableTextBox", zoomComboBox) as TextBox;
		// Because of && short-circuit, IsZoomTextWithinLimit runs only for unmodified digit keys,
		// and it also sets the text box's MaxLength as a side effect.
		if (e.Key == Key.Delete || e.Key == Key.Return || e.Key == Key.Back || (e.KeyboardDevice.Modifiers == ModifierKeys.None && (((e.Key >= Key.D0 && e.Key <= Key.D9)) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) && IsZoomTextWithinLimit())) {
			var regex = new System.Text.RegularExpressions.Regex("^[0-9]+%?$");
			if (!regex.IsMatch(zoomComboBox.Text)) {
				if (zoomComboBox.SelectedValue!=null){
						zoomComboBox.Text = zoomComboBox.SelectedValue.ToString();
					} else {
						zoomComboBox.Text = string.Empty;
					}
				return;
			} else {
				zoomComboBox.Text = zoomTextBox.Text;
			}
			string x = zoomComboBox.Text;
			switch(e.Key){
				// Return applies the typed value: the '%' is dropped, anything at or below 25
				// becomes 25, and '%' is added back for display, e.g. "10%" -> "10" -> "25" ->
				// scale 0.25 and text "25%".
				case Key.Return:
					if (x.Contains("%")) {
						x = x.Remove(x.IndexOf('%'));
					}
					if (Convert.ToDouble(x)<=25) {
						x = "25";
					}
					ApplyZoom(x);
					if (!x.Contains("%")) {
						zoomComboBox.Text = x+"%";
					}
					break;
				// Removes the character after the caret, then restores the caret index read
				// beforehand so typing continues at the same spot.
				case Key.Delete:
					if (zoomTextBox!=null) {
						int caretIndex = zoomTextBox.CaretIndex;
						if (caretIndex<zoomTextBox.Text.Length) {
							zoomComboBox.Text = zoomComboBox.Text.Remove(caretIndex, 1);
						}
						zoomTextBox.CaretIndex = caretIndex;
					}
					break;
			}	
			return;
		}
		e.Handled = true;
	}
	/// <summary>
	/// Relies on the key handler having looked up zoomTextBox just before. MaxLength becomes 4 when
	/// the text holds a '%' and 3 otherwise, then the digits before '%' are compared against
	/// ResourceIds.zoomComboBoxMaxLength.
	/// </summary>
	bool IsZoomTextWithinLimit() {
		var text = zoomTextBox.Text;
		if (text.Contains("%")) {
			zoomTextBox.MaxLength = 4;
			text = text.Remove(text.IndexOf('%'));
		} else {
			zoomTextBox.MaxLength = 3;
		}
		if (text.Length < ResourceIds.zoomComboBoxMaxLength) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each call moves the next paste position by (10,10): (10,10), (20,20), (30,30) and so on.
	/// </summary>
	void AdvancePasteOffset() {
		pastePosition = Point.Add(pastePosition, pasteOffsetStep);
	}
	/// <summary>
	/// Also zeroes the shared drag reference, so the next Undelete captures a fresh reference from
	/// the first element it places.
	/// </summary>
	void ResetPasteOffset() {
		pastePosition.X = 10;
		pastePosition.Y = 10;
		dragReferencePoint.X = 0;
		dragReferencePoint.Y = 0;
	}
	/// <summary>
	/// Empty text is ignored, which is the state OnClearZoomClick leaves behind. The selected item
	/// wins over typed text, and index 4 is the fit entry.
	/// </summary>
	void OnZoomSelectionChanged(object sender, SelectionChangedEventArgs e) {
		if (string.Compare(zoomComboBox.Text, string.Empty) == 0) {
			return;
		}
		string itemName;
		if (zoomComboBox.SelectedItem == null) {
			itemName = zoomComboBox.Text;
		} else {
			itemName = zoomComboBox.SelectedItem.ToString();
		}
		if (itemName == zoomLevels[4]) {
			OnFitToScreenClick(sender, e);
			return;
		}
		ApplyZoom(itemName);
	}
	
	/// <summary>
	/// Clears selection and text; ApplyZoom then returns at once on the empty string, so the
	/// current scale is kept.
	/// </summary>
	void OnClearZoomClick(object sender, RoutedEventArgs e) {
		zoomComboBox.SelectedItem = string.Empty;
		zoomComboBox.Text = string.Empty;
		ApplyZoom(zoomComboBox.Text);
	}
	/// <summary>
	/// Scales so the whole design border fits: the available height is the view height minus the
	/// header stack and 2 pixels, each available side is divided by the border's matching actual
	/// size, and the smaller ratio, rounded to 10 decimals, is applied to both axes. E.g. 600
	/// available over a 1200 border height and 900 over a 1000 width give 0.5 and 0.9, so scale 0.5
	/// and text "50%".
	/// </summary>
	void OnFitToScreenClick(object sender, RoutedEventArgs e) {
		var viscanvasSize = new Point(projectBorder.ActualHeight,projectBorder.ActualWidth);
		var childWidth =this.ActualHeight-(headerStack.Height+2);
		var designViewPort = new Point(childWidth,this.ActualWidth);
		var widthMultipler = designViewPort.X/viscanvasSize.X;
		var heightMultipler = designViewPort.Y/viscanvasSize.Y;
		var minMultipler = Math.Round(Math.Min(widthMultipler,heightMultipler),10);
		var ratio = minMultipler*100;
		zoomComboBox.Text = ratio.ToString()+"%";
		zoomTransform.ScaleX = minMultipler;
		zoomTransform.ScaleY = minMultipler;
	}
	/// <summary>
	/// Builds one canvas per layer in ScreenLayers order, each with the layer as DataContext, mouse
	/// and right-click handlers, the layer's z-index, name and opacity, and two-way bindings of
	/// visibility and opacity to the layer. The screen is marked Loaded once all canvases are in
	/// the layer grid.
	/// </summary>
	void LoadLayers(bool isNewScreen) {
		var project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
		UpdateGridCellSize(project);
		foreach (Layer layer in CurrentScreen.ScreenLayers) {
			var canvas = new IfFaceWPFCanvas();
			canvas.DataContext = layer;

			// handledEventsToo is true, so the mouse-up handler still runs when an element inside
			// the canvas has already handled the event.
			canvas.AddHandler(UIElement.MouseLeftButtonUpEvent, ViconMouseUpHandler, true);
			canvas.MouseRightButtonDown+=OnLayerRightButtonDown;

			Panel.SetZIndex(canvas, layer.ZIndex);
			canvas.Name = layer.LayerName;
			canvas.Opacity = layer.Opacity;

			// Two-way with the PropertyChanged trigger keeps the canvas visibility and the layer's
			// showing flag in step at once; the converter maps false to Collapsed.
			var visibilityBinding = new Binding();
			visibilityBinding.Source = layer;
			visibilityBinding.Path = new PropertyPath(NameofConstants.IsShowingPropertyName);
			visibilityBinding.Mode = BindingMode.TwoWay;
			visibilityBinding.Converter = new BooleanToVisibilityConverter();
			visibilityBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			
			canvas.SetBinding(IfFaceWPFCanvas.VisibilityProperty, (BindingBase)visibilityBinding);

			var opacityBinding = new Binding();
			opacityBinding.Source = layer;
			opacityBinding.Path = new PropertyPath(NameofConstants.OpacityPropertyName);
			opacityBinding.Mode = BindingMode.TwoWay;
			opacityBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

			canvas.SetBinding(IfFaceWPFCanvas.OpacityProperty, (BindingBase)opacityBinding);

			// Every layer canvas covers the whole layer grid so the layers lie exactly over each
			// other.
			canvas.Height = layerGrid.Height;
			canvas.Width = layerGrid.Width;

			// The background canvas accepts drops but gets no drop handler here. On a new screen
			// it receives one galnera of code 600, sized to the layer grid, placed at (0,0) and
			// added as child 0 of the canvas and of the layer.
			if (layer.IsBackgroundLayer()) {
				canvas.AllowDrop = true;
				if (isNewScreen) {
					var container = GalneraManager.Instance.GetGalnera((long)600) as GalneraControlIfFaceBase;
					var id = WELDATECUniqueIDGen.GetUniqueID();
					var parameter = container.DataContext as GalneraParameterBase;
					parameter.ScreenID = CurrentScreen.ScreenId;
					parameter.Height = layerGrid.Height;
					parameter.Width = layerGrid.Width;
					container.Initialize(id,CurrentScreen.ScreenId,project,600, new IfPoint { X = 0, Y = 0 }, 0, null, canvas,container.GetGalneraIdentityCode(),false);

					// Under a non-default theme the new container takes the theme's style string
					// for its code, reloads its parameters from it and compiles; an empty style
					// leaves the defaults.
					if(!ThemeManager.Instance.IsDefaultTheme()){
						string style = ThemeManager.Instance.GetGalneraStyleFromCurrentTheme(container.GetGalneraCode());
						if(!string.IsNullOrEmpty(style)){
							container.SetGalneraParameterString(style);
							container.DeserializeAndUpdateParameters(true);
							container.Compile(true);	
						}
					}
					addViconHandler(canvas, container, 0);
					layer.AddChildScreenElement(container);
				}
			} else {
				// A transparent brush, unlike no brush, makes the empty canvas area hit-testable,
				// so drops and clicks on it reach the canvas.
				canvas.Background = Brushes.Transparent;
				canvas.AllowDrop = true;
				canvas.Drop+=dropHandler;
			}
			// Existing screens rebuild their saved elements in Switch mode, which keeps saved
			// positions, does not mark the screen dirty, skips the read-only check and selects
			// nothing.
			if (!isNewScreen) {
				foreach (var galnera in layer.SerializableScreenElements) {//deserialize viscons from project
					AddSerializableVicon(layer, null, canvas, galnera, PasteMode.Switch);
				}   
			}
			LayerCanvases.Add(canvas);
			layerGrid.Children.Add(canvas);
		}

		CurrentScreen.ScreenLoadingStatus = ScreenLoadStatus.Loaded;
	}

	/// <summary>
	/// Cell size is pixels per inch times a fixed inch count: a quarter inch for WorkPlacementImage
	/// and ten inches for Monitor, e.g. 1920 px over 19.2 in gives 25 px or 1000 px. Any other size
	/// kind leaves the previous cell size, and the viewport is one square cell.
	/// </summary>
	void UpdateGridCellSize(Project project)
	{
		if (project.ProjectPhysicalSize==ProjectPhysicalSize.WorkPlacementImage){
			GridCellSizeInPixels = (project.ProjectWidthInPixels*0.25)/project.ProjectWidthInInches;
		} else if (project.ProjectPhysicalSize==ProjectPhysicalSize.Monitor) {
			GridCellSizeInPixels = (project.ProjectWidthInPixels*10)/project.ProjectWidthInInches;
		}
		GridViewPort = new Rect(0, 0, GridCellSizeInPixels, GridCellSizeInPixels);
	}

	/// <summary>
	/// Marks the screen Unloading, then for each canvas clears nested container contents, detaches
	/// the handlers attached in LoadLayers and empties both the layer's element list and the
	/// canvas. The canvas list is set to null at the end, so any later use needs a new list.
	/// </summary>
	void UnloadLayers() {
		CurrentScreen.ScreenLoadingStatus = ScreenLoadStatus.Unloading;
		foreach (IfFaceWPFCanvas canvas in LayerCanvases) {
			var layer = canvas.DataContext as Layer;
			foreach (GalneraControlIfFaceBase galnera in layer.ScreenElements) {
				ClearViconContent(layer, null, canvas, galnera);
			}
			canvas.RemoveHandler(UIElement.MouseLeftButtonUpEvent, ViconMouseUpHandler);
			canvas.MouseRightButtonDown-=OnLayerRightButtonDown;
			canvas.Drop-=dropHandler;
			layer.ScreenElements.Clear();
			canvas.Children.Clear();
		}
		LayerCanvases.Clear();
		LayerCanvases = null;
	} 
	/// <summary>
	/// Depth first: children of nested containers are cleared before the container's own child
	/// canvas and content list; non-container elements need no work.
	/// </summary>
	void ClearViconContent(Layer layer, GalneraControlIfFaceBase parentGalnera, IfFaceWPFCanvas canvas, GalneraControlIfFaceBase galnera) {
		if (galnera.IsContainerGalnera) {
			var childCanvas = ((IContainerGalnera)galnera).GetChildIfFaceCanvas() as IfFaceWPFCanvas;
			foreach (GalneraControlIfFaceBase child in galnera.GetContentViscons()) {
				ClearViconContent(layer, galnera , childCanvas, child);
			}
			childCanvas.Children.Clear();
			galnera.ContentViscons.Clear();
		}
	} 
	/// <summary>
	/// Adds the position of every ancestor galnera to the element's own, walking up until no parent
	/// is found; e.g. a child at (5,5) inside a container at (100,40) gives (105,45).
	/// </summary>
	IfPoint GetAbsolutePosition(IEditGalnera galnera) {
			var point = new IfPoint {X = galnera.GetGalneraPosition().X,Y = galnera.GetGalneraPosition().Y};
			IEditGalnera parent = null;
			do {
				parent = ITraversalHelper.GetInstance().GetParentGalnera(galnera as GalneraControlIfFaceBase) as IEditGalnera;
				if (parent!=null){
					var parentPoint = parent.GetGalneraPosition();
					point.X= point.X+parentPoint.X;
					point.Y= point.Y+parentPoint.Y;
					galnera = parent;
				}
			} while (parent!=null);
			return point;
	}
	
	/// <summary>
	/// Every element is tried even after one fails, since the call sits before &amp;&amp; and is
	/// never skipped; the result is true only if all succeeded.
	/// </summary>
	bool AddSerializableVicons(Layer layer, GalneraControlIfFaceBase parentGalnera, IfFaceWPFCanvas canvas, ObservableCollection<SerializableGalnera> vicons, PasteMode mode) {
		bool result = true;
		foreach (SerializableGalnera galnera in vicons) {
			result = AddSerializableVicon(layer, parentGalnera, canvas, galnera, mode) && result;
		}
		return result;
	} 
	/// <summary>
	/// Rebuilds one element, initializes it for the right screen, checks it may go on the layer,
	/// places it by mode, hands it to addViconHandler, records it in its parent or layer and
	/// recurses into container contents. Returns false when an edit hits a read-only background
	/// layer, no galnera exists for the code, or the layer check fails; an exception is logged and
	/// reported, then the current result is returned.
	/// </summary>
	bool AddSerializableVicon(Layer layer, GalneraControlIfFaceBase parentGalnera, IfFaceWPFCanvas canvas, SerializableGalnera serializableGalnera, PasteMode mode) {
		IGalneraControlBase galnera;
		var result = true;
		galnera = null;
		GalneraParameterBase parameter;
		IfPoint position;
		PasteMode childMode;
		IfPoint pastePoint;
		try {
			var screenIdToProcess = CurrentScreen.ScreenId;
			var backgroundViconAndDrawingLayerScreenId = ScreenManager.Instance.GetBackgroundLayerOwnerScreenID(CurrentScreen);
			// Background layer elements belong to the screen that owns the background layer, which
			// may be another screen; a read-only background layer rejects any mode but Switch with
			// a message.
			if (layer.IsBackgroundLayer()) {
				screenIdToProcess = backgroundViconAndDrawingLayerScreenId;
				//Check whether screen is not accessible and element user is editing
				if (layer.IsReadOnly && mode != PasteMode.Switch) {
					EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Cannot modify Background Layer"), LocalizationManager.GetString("Cannot modify Background Galnera & Drawing Layer. This screen exists in other Layer also hence the modification in this screen is not allowed."), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
					result = false;
					return result;
				}
				// A top-level element other than code 600 on the background layer goes inside the
				// first galnera found in the first layer canvas, and onto that galnera's child
				// canvas when it has code 600.
				if (parentGalnera == null && serializableGalnera.GalneraCode != 600) {
					parentGalnera = ITraversalHelper.GetInstance().GetChildOfType<GalneraControlIfFaceBase>(LayerCanvases[0]);
					if (parentGalnera.GetGalneraCode() == 600) {
						canvas = ((parentGalnera as IContainerGalnera).GetChildIfFaceCanvas()) as IfFaceWPFCanvas;
					}
				}
				canvas.Opacity = 1;
			} 
			galnera = GalneraManager.Instance.GetGalnera(serializableGalnera.GalneraCode) as GalneraControlIfFaceBase;
			if (galnera == null) {
				result = false;
				return result;
			}
			GalneraToSerializableGalneraConvertor.ConvertBack(ref galnera, ref serializableGalnera);
			var project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
			var layerIndex = CurrentScreen.ScreenLayers.IndexOf(layer);
			bool updateDataModel = false;
			// Add, Paste, Undelete and Nested update the data model, mark the screen dirty and
			// pass Nested to children; Switch passes Switch; any other mode passes None and
			// changes neither.
			childMode = PasteMode.None;
			switch(mode) {
				case PasteMode.Add:
				case PasteMode.Paste:
				case PasteMode.Undelete:
				case PasteMode.Nested:
					childMode = PasteMode.Nested;
					updateDataModel = true;
					CurrentScreen.IsDirty = true;
					break;
				case PasteMode.Switch:
					childMode = PasteMode.Switch;
					break;
			}
			// Initialized at (0,0); the mode then decides the final position.
			galnera.Initialize(serializableGalnera.ScreenElementId, screenIdToProcess, project, serializableGalnera.GalneraCode, new IfPoint { X = 0, Y = 0 }, layerIndex, parentGalnera, canvas, galnera.GetGalneraIdentityCode(), updateDataModel);
			if (IsViconAllowedOnLayer(layer, parentGalnera, galnera as GalneraControlIfFaceBase)) {
				// Paste and Add first set the element to (20,20), then move it using the current
				// paste position within the layer grid's size and advance that position by
				// (10,10), so successive pasted elements are offset from each other.
				if (mode == PasteMode.Paste || mode == PasteMode.Add) {
					galnera.SetGalneraPosition(pasteStartPosition.X, pasteStartPosition.Y);
					pastePoint = new IfPoint();
					pastePoint.X=(pastePosition.X);
					pastePoint.Y=(pastePosition.Y);
					galnera.MoveGalnera(new IfPoint(pastePoint), layerGrid.Height, layerGrid.Width);
					AdvancePasteOffset();
				} else if (mode == PasteMode.Undelete) {
					parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
					if (dragReferencePoint.X == 0 && dragReferencePoint.Y == 0) {
						dragReferencePoint.X = parameter.Left;
						dragReferencePoint.Y = parameter.Top;
					}
					position = new IfPoint();
					position.X = (DragOrigin.X+parameter.Left-dragReferencePoint.X);
					position.Y = (DragOrigin.Y+parameter.Top-dragReferencePoint.Y);
					galnera.SetGalneraPosition(position.X, position.Y);
				}
				// Appended as the last child of the target canvas.
				addViconHandler(canvas, galnera as GalneraControlIfFaceBase, canvas.Children.Count);
				if (parentGalnera != null) {
					parentGalnera.AddChildGalnera(galnera);
				} else if (layer != null) {
					layer.AddChildScreenElement(galnera);
				}
				// Children go on the container's own child canvas; their results do not change
				// this element's result.
				if (galnera.GetIsContainerGalnera()) {
					var childCanvas = (galnera as IContainerGalnera).GetChildIfFaceCanvas() as IfFaceWPFCanvas;
					foreach (SerializableGalnera child in serializableGalnera.ContentViscons) {
						AddSerializableVicon(layer, galnera as GalneraControlIfFaceBase, childCanvas, child, childMode);
					}
				}
			} else {
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Cannot paste"), LocalizationManager.GetString("The same visual has already been placed on this screen. It is not possible to place two identical visuals on the same screen."), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
				result = false;
			}
			// Only edits select the new element, so loading in Switch mode leaves the selection
			// alone.
			if (result && mode != PasteMode.Switch) {
				CurrentScreen.SelectGalnera(galnera as IEditGalnera);
			}
		} catch (Exception ex) {
			PlatformDiagnosticLogger.Instance.Logger.Critical("DORNEMEXScreenStudio", "Error: " + ex.Message, ex.StackTrace);
			// YesToAll suppresses further boxes for the life of this view; any other answer lets
			// the next failure show the box again.
			if(loadErrorResult!=WELDATECMessageBoxResult.YesToAll){
				string title ="";
				if(galnera!=null){
					title = galnera.GetGalneraName();
				}
				string msg = title + " servers cannot be loaded. " + LocalizationManager.GetString("Screen will not load the same");
										
				loadErrorResult = EMDPMessageBox.ShowMessage(msg, 
					LocalizationManager.GetString("Issue in loading server"), 
					MessageBoxButtons.YesNoYesToAll, 
					MessageBoxImage.Error, 
					Application.Current.MainWindow, 
					DefaultMessageBoxButton.Button1);
			}
		}
		return result;
	} 
	/// <summary>
	/// Refreshes each element's parameter string before conversion for the clipboard, so the copy
	/// carries current values.
	/// </summary>
	void UpdateParameterStrings(ObservableCollection<IGalneraControlBase> vicons) {
		foreach (IGalneraControlBase galnera in vicons) {
			((IEditGalnera)galnera).UpdateGalneraParametersAsString();
		}
	} 
	/// <summary>
	/// The layer named "Background &amp; Drawings" accepts only IBackgroundLayerGalnera elements
	/// and every other layer accepts only the rest. A null layer is taken from the parent galnera's
	/// layer canvas, so the parent must then be given.
	/// </summary>
	public bool IsViconAllowedOnLayer(Layer layer, GalneraControlIfFaceBase parentGalnera, GalneraControlIfFaceBase galnera) {
		bool allowed=false;
		if (layer == null) {
			layer = ((ITraversalHelper.GetInstance().GetParentLayerCanvas(parentGalnera)) as Canvas).DataContext as Layer;
		}
		if (string.Equals(layer.LayerName, "Background & Drawings")) {
			allowed = (galnera as IBackgroundLayerGalnera) != null;
		} else {
			allowed = (galnera as IBackgroundLayerGalnera) == null;
		}
		return allowed;
	} 
	public bool HasSelectedVicons() {
		return this.CurrentScreen.GetSelectedViscons().Count != 0;
	} 
	/// <summary>
	/// Does nothing while the active layer is a background layer owned by another screen. Clicking
	/// an element marked cut first clears the clipboard and cut state. With nothing selected the
	/// element is toggled; otherwise only elements with the same parent as the first selected one
	/// can toggle, keeping a selection inside one group.
	/// </summary>
	public void ToggleViconSelectionInGroup(IEditGalnera galnera) {
		if (CurrentScreen.ActiveLayer.IsBackgroundLayer() && ScreenManager.Instance.GetBackgroundLayerOwnerScreenID(CurrentScreen) != CurrentScreen.ScreenId) {
			return;
		}
		if (galnera.IsCut()) {
			ClearClipboardAndSelection();
		}
		var list = CurrentScreen.GetSelectedViscons();
		if (list.Count == 0) {
			CurrentScreen.ToggleGalneraSelection(galnera);
			return;
		}
		var previousSelectedGalnera = list[0] as GalneraControlIfFaceBase;
		var previousGalneraParentsGalneraContainer = ITraversalHelper.GetInstance().GetParentGalnera(previousSelectedGalnera) as GalneraControlIfFaceBase;
		var currentSelectedGalnera = ITraversalHelper.GetInstance().GetParentGalnera(galnera) as GalneraControlIfFaceBase;
		if (previousGalneraParentsGalneraContainer == currentSelectedGalnera) {
			CurrentScreen.ToggleGalneraSelection(galnera);
		}
	} 
	/// <summary>
	/// Writes the element's index in its parent's content list, or in its layer's list for
	/// top-level elements, into GalneraIndexInParentCollection before the element is removed.
	/// </summary>
	static void StoreViconIndex(GalneraControlIfFaceBase galnera) {
		var parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
		var screen = ScreenManager.Instance.GetScreen(parameter.ScreenID);
		int index = 0;
		if (galnera.ParentGalnera != null) {
			index = galnera.ParentGalnera.GetChildGalneraIndex(galnera);
		} else {
			index = screen.ScreenLayers.ElementAt(galnera.GalneraBaseHelper.LayerIndex).GetIndexOfGalnera(galnera);
		}
		parameter.GalneraIndexInParentCollection = index;
	}
	/// <summary>
	/// Code 600 elements and entries that are not GalneraControlIfFaceBase are skipped. Each other
	/// element gets its index stored, its resources released, and is removed from its canvas and
	/// from its parent's contents or, when top-level, from its layer with the screen's reference
	/// galnera cleared. Undo is registered with the whole collection, then the screen is marked
	/// dirty and deselected.
	/// </summary>
	public void DeleteSelectedVicons(ObservableCollection<IEditGalnera> vicons, bool registerUndo) {
		foreach (IEditGalnera item in vicons) {
			var galnera = item as GalneraControlIfFaceBase;
			if (galnera != null && galnera.GetGalneraCode()!=600) {
				StoreViconIndex(galnera);
				// Canvas and parent are looked up while the element is still attached, before
				// DeleteResources and removal.
				var canvas = ITraversalHelper.GetInstance().GetParentGalneraCanvas(galnera) as Canvas;
				var parentGalnera = ITraversalHelper.GetInstance().GetParentGalnera(galnera) as GalneraControlIfFaceBase;
				galnera.DeleteResources();
				if (canvas != null) {
					canvas.Children.Remove(galnera);
				}
				if (parentGalnera != null) {
					parentGalnera.ContentViscons.Remove(galnera);
				} else if (canvas != null) {
					Layer layer = (canvas.DataContext as Layer);
					CurrentScreen.ReferenceGalnera = null;
					layer.ScreenElements.Remove(galnera);
				}
			}
		}
		if (registerUndo) {
			UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.Delete, vicons);
		}
		CurrentScreen.IsDirty = true;
		CurrentScreen.DeSelectAllViscons();
	} 
	/// <summary>
	/// True when any selected element has code 600.
	/// </summary>
	public bool HasSelectedContainerVicon() {
		var cutAllowed = false;
		foreach (IEditGalnera item in this.CurrentScreen.GetSelectedViscons()) {
			GalneraControlIfFaceBase galnera = item as GalneraControlIfFaceBase;
			if (galnera!=null && galnera.GetGalneraCode()==600) {
				cutAllowed=true;
			}
		}
		return cutAllowed;
	} 
	/// <summary>
	/// Takes a selected code 600 element out of the selection, refreshes and converts the rest to
	/// serializable form, and puts the XML on the clipboard as text. Everything is then deselected
	/// and the paste position reset, so the first paste lands at (10,10).
	/// </summary>
	public void CopySelectedVicons() {
		XmlSerializer xSerializer = new XmlSerializer(typeof(ObservableCollection<SerializableGalnera>));
		TextWriter textWriter = new StringWriter();
		try {
			DeselectBackgroundVicon();
			var list = ScreenManager.Instance.ConvertIEditGalneraToGalneraControlBase(CurrentScreen.GetSelectedViscons());
			UpdateParameterStrings(list);
			var serializableList = GalneraToSerializableGalneraConvertor.Convert(list);
			xSerializer.Serialize(textWriter, serializableList);
			string textdata = textWriter.ToString();
			Clipboard.SetData(DataFormats.StringFormat, textdata);
		} finally {
			textWriter.Dispose();
		}

		CurrentScreen.DeSelectAllViscons();

		ResetPasteOffset();
	} 
	/// <summary>
	/// Only the first code 600 element found is deselected, and returning right away stops the loop
	/// before the changed selection is enumerated further.
	/// </summary>
	void DeselectBackgroundVicon() {
		foreach (IEditGalnera galnera in CurrentScreen.GetSelectedViscons()) {
			if (galnera.GetGalneraCode() == 600) {
				CurrentScreen.ToggleGalneraSelection(galnera);
				return;
			}
		}
	}
	/// <summary>
	/// The screen marks the selection as cut before copying, since the copy clears the selection;
	/// the cut elements stay on screen until a paste in place deletes them through ResetCutVicons.
	/// </summary>
	public void CutSelectedVicons() {
		CurrentScreen.CutSelectedViscons();
		CopySelectedVicons();
		CurrentScreen.DeSelectAllViscons();
	}
	/// <summary>
	/// Reads XML text from the clipboard with DTDs prohibited and no resolver, and gives every
	/// element and nested child a new id so pasted copies get fresh ids. With no selection it
	/// pastes on the active layer; with one element it pastes into that element if it is a
	/// container, else into its nearest container or the active layer; with more, it shows a
	/// message. On success undo is registered for the pasted elements, a paste in place deletes the
	/// cut source, and the target container is selected again.
	/// </summary>
	public bool PasteVicons(ClipboardAction action, ScreenDesignerView2 cutSource, PasteMode mode) {
		IEditGalnera galnera = null;
		bool valueToReturn = false;
		if (action != ClipboardAction.None) {
			var fileName = Clipboard.GetData(DataFormats.StringFormat) as string;
			if (fileName != null && fileName != string.Empty) { 
				XmlSerializer xSerializer = new XmlSerializer(typeof(ObservableCollection<SerializableGalnera>));
				TextReader textReader = new StringReader(fileName);
				try {
					ObservableCollection<SerializableGalnera> list;
					using (XmlReader xmlReader = XmlReader.Create(textReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) {
						list = xSerializer.Deserialize(xmlReader) as ObservableCollection<SerializableGalnera>;
					}
					if (list!=null) {
						AssignNewIds(list);
						ObservableCollection<IEditGalnera> visconsXmlDeserialised = CurrentScreen.GetSelectedViscons();
						if(visconsXmlDeserialised.Count >1)
                        {
							EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Only 1 galnera can be pasted"),
							LocalizationManager.GetString("To Paste, please select only 1 galnera on screen or no galnera on screen"),
							MessageBoxButtons.OK, MessageBoxImage.Information,
							Application.Current.MainWindow, 
							DefaultMessageBoxButton.Button1);                        
                        }
                        else if(visconsXmlDeserialised.Count == 0)
						{
							var layerIndex = CurrentScreen.ScreenLayers.IndexOf(CurrentScreen.ActiveLayer);
							// -1 means the active layer is not among the screen's layers, so there
							// is no canvas to paste on.
							if (layerIndex!=-1) {
								valueToReturn = AddSerializableVicons(CurrentScreen.ActiveLayer, null, LayerCanvases[layerIndex], list, mode);
							} else {
								EMDPMessageBox.ShowMessage(LocalizationManager.GetString("No layer to paste on"),
								LocalizationManager.GetString("To Paste, please select only 1 galnera on screen or no galnera on screen"), 
								MessageBoxButtons.OK, MessageBoxImage.Information, 
								Application.Current.MainWindow, 
								DefaultMessageBoxButton.Button1);
							}
						}
						else if (visconsXmlDeserialised.Count == 1) {
							galnera = visconsXmlDeserialised[0];
							// Deselecting first matters because each pasted element selects
							// itself, and the selection is read afterwards as the set of pasted
							// elements for undo.
							CurrentScreen.DeSelectAllViscons();
							IfFaceWPFCanvas targetCanvas = null;
							if (!(galnera is IContainerGalnera))
							{
								// For a non-container target, its nearest container ancestor takes
								// the paste; with none, the active layer's canvas does.
								galnera = ITraversalHelper.GetInstance().GetParentContainerGalnera(galnera as UIElement) as IEditGalnera;
								if (galnera!=null){
									targetCanvas = (galnera as IContainerGalnera).GetChildIfFaceCanvas() as IfFaceWPFCanvas;
								} else {
									var index = CurrentScreen.ScreenLayers.IndexOf(CurrentScreen.ActiveLayer);	
									targetCanvas = LayerCanvases[index];
								}
							} else {
								targetCanvas = (galnera as IContainerGalnera).GetChildIfFaceCanvas() as IfFaceWPFCanvas;
							}
							valueToReturn = AddSerializableVicons(CurrentScreen.ActiveLayer, galnera as GalneraControlIfFaceBase, targetCanvas, list, mode);	
						}				
					}
				} finally {
					textReader.Dispose();
				}
				if (valueToReturn) {
					// Snapshot of the selection, which now holds just the pasted elements, taken
					// before everything is deselected.
					ObservableCollection<IEditGalnera> obj = new ObservableCollection<IEditGalnera>(CurrentScreen.GetSelectedViscons());
					if (action == ClipboardAction.PasteInplace) {
						ResetCutVicons(cutSource);
					}
					UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.Paste, obj);
					obj.Clear();
					obj = null;
					CurrentScreen.DeSelectAllViscons();
					if (galnera != null) {
						CurrentScreen.SelectGalnera(galnera);
					}
				}
			}
		}
		return valueToReturn;
	}
	/// <summary>
	/// Deletes the cut elements of the given view's screen with undo and empties its cut list; a
	/// null view does nothing.
	/// </summary>
	public static void ResetCutVicons(ScreenDesignerView2 view) {
		if (view != null) {
			Screen screen = view.DataContext as Screen;
			view.DeleteSelectedVicons(screen.GetCutViscons(), true);
			screen.ResetCutViscons();
		}
	}
	/// <summary>
	/// Recurses into containers so nested children get new ids as well.
	/// </summary>
	void AssignNewIds(ObservableCollection<SerializableGalnera> vicons) {
		foreach (SerializableGalnera galnera in vicons) {
			galnera.ScreenElementId = WELDATECUniqueIDGen.GetUniqueID();
			if (galnera.IsContainerGalnera) {
				AssignNewIds(galnera.ContentViscons);
			}
		}
	}
	/// <summary>
	/// Right-click on a layer canvas clears the selection and opens the screen context menu for
	/// that canvas; marking it handled stops further routing.
	/// </summary>
	void OnLayerRightButtonDown(object sender, MouseButtonEventArgs e) {
		if (sender is IFendeTecCanvas) {
			IFendeTecCanvas canvas = sender as IFendeTecCanvas;
			CurrentScreen.DeSelectAllViscons();
			CanvasSelectionHelper.ShowScreenContextMenu(canvas);
			e.Handled = true;
		}
	}
	/// <summary>
	/// Raises PropertyChanged with the calling property's name only when the value actually
	/// changes.
	/// </summary>
	void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
		if (!Equals(field, value)) {
			field = value;
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	} 
	/// <summary>
	/// Also clears cut marks and resets the paste position, so a later paste starts at (10,10)
	/// again.
	/// </summary>
	public void ClearClipboardAndSelection() {
		Clipboard.Clear();
		CurrentScreen.DeSelectAllViscons();
		CurrentScreen.ResetCutViscons();
		ResetPasteOffset();
	}
	/// <summary>
	/// Moves the element at the same indices in the data list (parent's contents or layer's
	/// elements) and in the canvas children, which assumes both lists share one order. Equal
	/// indices do nothing and leave the dirty flag alone.
	/// </summary>
	void MoveViconIndex(GalneraControlIfFaceBase galnera, Layer layer, GalneraControlIfFaceBase parentGalnera, Canvas canvas, int oldIndex, int newIndex) {
		if (oldIndex != newIndex) {
			if (parentGalnera != null) {
				parentGalnera.ContentViscons.Move(oldIndex, newIndex);
			} else if (layer != null) {
				layer.ScreenElements.Move(oldIndex, newIndex);
			}
			canvas.Children.RemoveAt(oldIndex);
			canvas.Children.Insert(newIndex, galnera);
			CurrentScreen.IsDirty = true;
		}
	} 
	/// <summary>
	/// Works on exactly one selected element, otherwise a message is shown. Top and Bottom go to
	/// the last or first index, Forward and Back move one step and stop at the ends, and Custom
	/// uses the caller's newIndex as given; e.g. index 2 of 0..4 gives Forward 3, Back 1, Top 4,
	/// Bottom 0.
	/// </summary>
	public void ChangeViconZOrder(EditAction action, int newIndex) {
		ObservableCollection<IEditGalnera> list = CurrentScreen.GetSelectedViscons();
		if (list.Count == 1) {
			int currentIndex=0,lastIndex=0;
			Layer layer = null;
			Canvas canvas=null;
			GalneraControlIfFaceBase galnera = list[0] as GalneraControlIfFaceBase;
			GalneraControlIfFaceBase parentGalnera = ITraversalHelper.GetInstance().GetParentGalnera(galnera) as GalneraControlIfFaceBase;
			if (parentGalnera != null) {
				// Inside a container, the first canvas found below the parent galnera holds the
				// children.
				canvas = ITraversalHelper.GetInstance().GetChildOfType<IFendeTecCanvas>(parentGalnera) as Canvas;
				currentIndex = parentGalnera.ContentViscons.IndexOf(galnera);
				lastIndex = parentGalnera.ContentViscons.Count - 1;
			} else {
				canvas = ITraversalHelper.GetInstance().GetParentLayerCanvas(galnera) as Canvas;
				layer = canvas.DataContext as Layer;
				currentIndex = layer.ScreenElements.IndexOf(galnera);
				lastIndex = layer.ScreenElements.Count - 1;
			}
			switch (action) {
			case EditAction.Top:
				newIndex = lastIndex;
				break;
			case EditAction.Forward:
				newIndex = (currentIndex != lastIndex) ? (currentIndex + 1) : lastIndex;
				break;
			case EditAction.Back:
				newIndex = (currentIndex == 0)? 0 : (currentIndex - 1);
				break;
			case EditAction.Bottom:
				newIndex = 0;
				break;
			case EditAction.Custom:
				break;
			}
			MoveViconIndex(galnera, layer, parentGalnera, canvas, currentIndex, newIndex);
		} else {
			EMDPMessageBox.ShowMessage(LocalizationManager.GetString("More than 1 galnera is selected"), 
				LocalizationManager.GetString("To Paste, please select only 1 galnera on screen or no galnera on screen"), 
				MessageBoxButtons.OK, MessageBoxImage.Information, 
				Application.Current.MainWindow, 
				DefaultMessageBoxButton.Button1);
		}
	}
	/// <summary>
	/// Toggles the element and each direct child separately, so a child whose state differed from
	/// its parent's ends up in the opposite state.
	/// </summary>
	public void ToggleViconWithContent(IEditGalnera galnera) {
		CurrentScreen.ToggleGalneraSelection(galnera);
		foreach (IEditGalnera child in galnera.GetContentViscons()) {
			CurrentScreen.ToggleGalneraSelection(child);
		}
	} 
	/// <summary>
	/// Leaves nothing selected when the element has no parent galnera.
	/// </summary>
	public void SelectParentGroup(IEditGalnera galnera) {
		CurrentScreen.DeSelectAllViscons();
		var parentGalnera = ITraversalHelper.GetInstance().GetParentGalnera(galnera as GalneraControlIfFaceBase) as IEditGalnera;	
		if (parentGalnera!=null) {
			CurrentScreen.ToggleGalneraSelection(parentGalnera);
		}
	}
	/// <summary>
	/// Aligns by rotated bounds around a reference, the screen's reference galnera when selected,
	/// else the first selected. Each other element keeps the gap between its position and its
	/// rotated bounds' top, so the visible edge lines up; e.g. for Top, reference top 100, element
	/// at Y 60 with bounds top 50 gives Y 110.
	/// </summary>
	public void AlignViconsVertically(ActionKind kind) {
		ObservableCollection<IEditGalnera> list = CurrentScreen.GetSelectedViscons();
		if (list.Count >= 1) {
			var reference = GetReferenceVicon();
			var referenceBounds = GetRotatedBounds(reference);
			switch (kind) {
			case ActionKind.Top:
				double top = referenceBounds.Top;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.Y-bounds.Top;
						position.Y = top+offset;
						galnera.SetGalneraPosition(position);
					}
				}
				break;
			case ActionKind.Bottom:
				double bottom = referenceBounds.Top + referenceBounds.Height;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.Y-bounds.Top;
						position.Y = bottom - bounds.Height+offset;
						galnera.SetGalneraPosition(position);
					}	
				}
				break;
			case ActionKind.Middle:
				double middle = referenceBounds.Top + referenceBounds.Height / 2;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.Y - bounds.Top;
						position.Y = middle - bounds.Height / 2 +offset;
						galnera.SetGalneraPosition(position);
					}
				}
				break;
			// Center ignores the reference and uses unrotated height in absolute coordinates; e.g.
			// project height 600, element height 100 and ancestor offset 40 give Y = 300 - 50 - 40
			// = 210.
			case ActionKind.Center:
				double center =ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId).ProjectHeightInPixels / 2.0;
				foreach (IEditGalnera galnera in list) {
					var position = galnera.GetGalneraPosition();
					double offset = GetAbsolutePosition(galnera).Y - position.Y;
					GalneraParameterBase parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
					position.Y=center - parameter.Height / 2-offset;
					galnera.SetGalneraPosition(position);
				}
				break;
			}
			CurrentScreen.IsDirty = true;
		}
	} 
	/// <summary>
	/// Null when nothing is selected; callers check the selection count first.
	/// </summary>
	IEditGalnera GetReferenceVicon() {
		IEditGalnera reference = null;
		ObservableCollection<IEditGalnera> selected = CurrentScreen.GetSelectedViscons();
		if (selected.Count > 0) {
			if (selected.Contains(CurrentScreen.ReferenceGalnera)) {
				reference = CurrentScreen.ReferenceGalnera;
			} else {
				reference = selected[0];
			}
		}
		return reference;
	}
	/// <summary>
	/// Bounding box of the element's rectangle rotated by its angle about its centre; e.g. a 100x20
	/// box at (0,0) rotated 90 degrees gives a 20x100 box at (40,-40).
	/// </summary>
	private Rect GetRotatedBounds(IEditGalnera galnera) {
		GalneraParameterBase parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
		RotateTransform rotateTransform = new RotateTransform(parameter.Angle, (parameter.Left + parameter.Width / 2), (parameter.Top + parameter.Height / 2));
		return rotateTransform.TransformBounds(new Rect(parameter.Left, parameter.Top, parameter.Width, parameter.Height));
	}
	/// <summary>
	/// SameSize and SameAngle copy the reference's size or angle to the others. StoreReference
	/// saves the reference's size, angle and absolute position in LayoutManager; ResizeToLast
	/// applies them to every selected element, passing the difference between stored and current
	/// absolute position with unlimited bounds, and does nothing while a stored side is 0.
	/// </summary>
	public void ResizeSelectedVicons(ResizeKind kind) {
		GalneraParameterBase parameter;
		IEditGalnera reference;
		ObservableCollection<IEditGalnera> list = this.CurrentScreen.GetSelectedViscons();
		if (list.Count >= 1) {
			reference = this.GetReferenceVicon();
			parameter = reference.GetGalneraParameters() as GalneraParameterBase;
			GalneraControlIfFaceBase target;
			switch (kind) {
			case ResizeKind.SameSize:
				double height = parameter.Height;
				double width = parameter.Width;
				foreach (IEditGalnera galnera in list) {
					target = (GalneraControlIfFaceBase)galnera;
					if (galnera != reference) {
						target.SetGalneraSize(height, width);
					}
				}
				break;
			case ResizeKind.SameAngle:
				double angle = parameter.Angle;
				foreach (IEditGalnera galnera in list) {
					target = (GalneraControlIfFaceBase)galnera;
					if (galnera != reference) {
						(target.GetGalneraParameters() as GalneraParameterBase).Angle = angle;
					}
				}
				break;
			case ResizeKind.StoreReference:
				LayoutManager.Instance.SetReferenceGalneraSize(parameter.Height, parameter.Width);
				LayoutManager.Instance.ReferenceGalneraAngle = parameter.Angle;
				LayoutManager.Instance.ReferenceGalneraPosition = GetAbsolutePosition(reference);
				break;
			case ResizeKind.ResizeToLast:
				if (LayoutManager.Instance.ReferenceGalneraSize.Height != 0 && LayoutManager.Instance.ReferenceGalneraSize.Width != 0) {
					foreach (IEditGalnera galnera in list) {
						galnera.SetGalneraSize(LayoutManager.Instance.ReferenceGalneraSize.Height, LayoutManager.Instance.ReferenceGalneraSize.Width);
						var absolutePosition = GetAbsolutePosition(galnera);
						IfPoint location = new IfPoint(new IfPoint {X = LayoutManager.Instance.ReferenceGalneraPosition.X-absolutePosition.X, Y = LayoutManager.Instance.ReferenceGalneraPosition.Y-absolutePosition.Y});
						galnera.MoveGalnera(location, double.PositiveInfinity, double.PositiveInfinity);
						(galnera.GetGalneraParameters() as GalneraParameterBase).Angle = LayoutManager.Instance.ReferenceGalneraAngle;
					}
				}
				break;
			}
			CurrentScreen.IsDirty = true;
		}
	} 
	/// <summary>
	/// Same scheme as the vertical alignment on the X axis; e.g. for Right, reference bounds left
	/// 30 and width 200 give 230, so an element with bounds width 50 and no offset moves to X 180.
	/// Middle centres every selected element on the project's width in absolute coordinates.
	/// </summary>
	public void AlignViconsHorizontally(ActionScope scope) {
		var list = CurrentScreen.GetSelectedViscons();
		if (list.Count >= 1) {
			var reference = GetReferenceVicon();
			var referenceBounds = GetRotatedBounds(reference);
			switch (scope) {
			case ActionScope.Left:
				double left = referenceBounds.Left;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.X - bounds.Left;
						position.X =left+offset;
						galnera.SetGalneraPosition(position);
					}
				}
				break;
			case ActionScope.Right:
				double right = referenceBounds.Left + referenceBounds.Width;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.X-bounds.Left;
						position.X = right - bounds.Width+offset;
						galnera.SetGalneraPosition(position);
					}
				}
				break;
			case ActionScope.Center:
				double center = referenceBounds.Left + referenceBounds.Width / 2;
				foreach (IEditGalnera galnera in list) {
					if (galnera != reference) {
						var position = galnera.GetGalneraPosition();
						Rect bounds = GetRotatedBounds(galnera);
						double offset = position.X - bounds.Left;
						position.X = center - bounds.Width / 2 +offset;
						galnera.SetGalneraPosition(position);
					}
				}
				break;
			case ActionScope.Middle:
				double middle = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId).ProjectWidthInPixels / 2.0;
				foreach (IEditGalnera galnera in list) {
					var position = galnera.GetGalneraPosition();
					double offset = GetAbsolutePosition(galnera).X - position.X;
					GalneraParameterBase parameter = galnera.GetGalneraParameters() as GalneraParameterBase;
					position.X = middle - parameter.Width / 2 - offset;
					galnera.SetGalneraPosition(position);
				}
				break;
			}
			CurrentScreen.IsDirty = true;
		}
	}
	
	/// <summary>
	/// Removes the zoom key handler and unloads all layers before the add callback is dropped;
	/// Dispose calls it.
	/// </summary>
	public void DetachHandlers() {
		zoomComboBox.PreviewKeyUp -= OnZoomPreviewKeyUp;
		UnloadLayers();
		addViconHandler = null;
		LayerCanvases = null;
	}
	public void Dispose() {
		DetachHandlers();
	}
	
	/// <summary>
	/// When a text box was already found and is empty, the combo box text is cleared too on load.
	/// </summary>
	void OnZoomComboBoxLoaded(object sender, RoutedEventArgs e) {
		if (zoomTextBox!=null) {
			if (string.Compare(zoomTextBox.Text, string.Empty) == 0) {
				zoomComboBox.Text = string.Empty;
			}
		}
	} 

	/// <summary>
	/// Applies the same angle to every selected element.
	/// </summary>
	public void SetSelectedViconAngle(double angle) {
		foreach (IEditGalnera galnera in CurrentScreen.GetSelectedViscons()) {
			galnera.SetGalneraAngle(angle);
		}
	} 
}
}
