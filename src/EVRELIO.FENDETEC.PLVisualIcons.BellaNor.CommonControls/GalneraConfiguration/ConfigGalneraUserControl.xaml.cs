/*
 * Builds the configuration panel for one visual icon from a parameter object whose type is not
 * fixed. LoadFrom reads known property names from that object by reflection, keeps each mapping
 * entity it finds and creates an editor section for it. AddUserControls then uses the helper's
 * GalneraCode to choose which sections go into contentPanel and in what order. Focus leaving the
 * panel, or a variable-mapping entity raising its UDN-index update event, runs
 * GalneraStateValidate. That method checks the entities that matter for the code, sets the edit
 * state to valid or invalid, prunes unused background images and writes the state back to the
 * parameter's GalneraEditState property. The constructor fixes the call order (load, subscribe,
 * then fill the panel), and RemoveEvents undoes the subscriptions.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using System.Reflection;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Layout;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxStyleEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.OptionMapping;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ScreenJumperDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.DateTimeDefinitionEntities;
using EVRELIO.PLVisualIcons.SwitchControl.FendeTec.SwitchBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.TextEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.IndicatorBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.AssignControlEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.DateVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ClockVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CkockVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.Layout;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxStyleEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TextEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateTimeDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using System.Windows.Markup;


namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration
{
    /// <summary>
    /// Interaction logic for ConfigGalneraUserControl.xaml
    /// </summary>
    public partial class ConfigGalneraUserControl : UserControl
    {
        /// <summary>
        /// Every mapping this control reads, and the edit-state write-back, goes through this
        /// object's public properties, looked up by exact name. If a property is missing or renamed
        /// on the parameter's type, the matching section is quietly left out.
        /// </summary>
        object GalneraParameter;
        /// <summary>
        /// Supplies GalneraCode, the number that selects both the editor sections shown and the
        /// validation rules applied. It is read again on every validation run and is not cached
        /// here.
        /// </summary>
        GalneraBaseHelper GalneraBaseHelperFacade;

        /// <summary>
        /// Editor sections. Each is created in LoadFrom only when the parameter exposes the
        /// matching property, so any of them may stay null; AddUserControls skips the null ones.
        /// </summary>
        MappingUserControl VariableMappingUC;
        BackgroundMappingConfigUC BackgroundMappingConfigUC;
        FontMappingUserControl FontMappingUC;
        LayoutUserControl LayoutUC;
        InputboxStyleUserControl InputboxStyleUserControl;
        BorderMappingUserControl BorderMappingUC;
        OptionMappingUserControl OptionMappingUC;
        /// <summary>
        /// These three DefinitionMappingUserControl fields are different types from the input box,
        /// screen jumper and date-time namespaces, told apart only by the namespace prefix.
        /// </summary>
        InputboxDefinitionEntities.DefinitionMappingUserControl InputboxDefinitionUC;
        ScreenJumperDefinitionEntities.DefinitionMappingUserControl ScreenJumperDefinitionUC;
        DateTimeDefinitionEntities.DefinitionMappingUserControl DateTimeDefinitionUC;
        SwitchBackgroundStateUC SwitchBackgroundStateUC;
        TextVariableMappingUserControl TextMappingUC;
        IndicatorBackgroundStateUC IndicatorBackgroundStateUC;
        AssignBackgroundStateUC AssignBackgroundStateUC;
        AssignVariableMappingUC AssignVariableMappingUC;
        AccessMappingUserControl AccessMappingUC;
        DateVariableMappingUC DateVariableMappingUC;
        ClockVariableMappingUC ClockVariableMappingUC;

        /// <summary>
        /// Entities read from the parameter. The same instances are handed to the editor sections,
        /// so edits made in a section are seen here when GalneraStateValidate reads their IsValid
        /// flags.
        /// </summary>
        DateVariableMappingEntity DateVariableMappingEntity;
        ClockVariableMappingEntity ClockVariableMappingEntity;
        VariableMappingEntity VariableMappingEntity;
        SwitchDefinitionMapping SwitchDefinitionMapping;
        /// <summary>
        /// Current validity of the configuration: seeded from the parameter in LoadFrom, recomputed
        /// in GalneraStateValidate and copied back to the parameter after each run.
        /// </summary>
        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates GalneraEditState;

        BackgroundMappingEntity BackgroundMappingEntity;
        FontMappingEntity FontMappingEntity;
        LayoutMapping LayoutMapping;

        InputboxStyleMapping InputboxStyleMapping;
        BorderMappingEntity BorderMappingEntity;

        InputboxDefinitionMapping   InputboxDefinitionMapping;
        SwitchBackgroundMapping  SwitchBackgroundMapping;
        AssignBackgroundMapping AssignBackgroundMapping;
        AssignMappingEntity AssignMappingEntity;

        /// <summary>
        /// Spelled out in full to select the OptionMapping type under the CommonControls namespace.
        /// </summary>
        EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping.OptionMapping OptionMapping;
        TextVariableMappingEntity TextMapping;
        IndicatorBackgroundMapping IndicatorBackgroundMapping;
        DateTimeDefinitionMapping DateTimeDefinitionMapping;
        ScreenJumperDefinitionMapping ScreenJumperDefinitionMapping;
        AccessMappingEntity AccessMappingEntity;
        /// <summary>
        /// The order matters here. InitializeComponent creates contentPanel and the combo box used
        /// by the later steps. LoadFrom must fill the entity fields before Events can subscribe to
        /// them, and AddUserControls can only place sections that LoadFrom has created.
        /// </summary>
        public ConfigGalneraUserControl(object galneraParameter, GalneraBaseHelper galneraBaseHelper)
        {
            GalneraParameter = galneraParameter;
            GalneraBaseHelperFacade = galneraBaseHelper;

            InitializeComponent();
            
           LoadFrom();
            Events();
            AddUserControls();
            
        }

        /// <summary>
        /// Wires the triggers that rerun validation: focus leaving the content panel, and the
        /// UDN-index update event on each variable-mapping entity present. That includes the left
        /// and right operands of an assign mapping and the access mapping's variable. Each
        /// subscription is null-guarded because the parameter may lack any of these entities.
        /// Calling this twice would attach each handler twice, so validation would run twice per
        /// trigger.
        /// </summary>
        private void Events()
        {
            // LostFocus is a bubbling routed event, so focus leaving any editor section inside the
            // panel also reaches this handler.
            contentPanel.LostFocus += MainStackPanel_LostFocus;
            if (VariableMappingEntity != null)
            {
                VariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent += GalneraConfigStatusOnUpdatingUDNIndexHandler;

            }
            if (AssignMappingEntity != null)
            {
                if (AssignMappingEntity.LeftVariableMappingEntity != null)
                {
                    AssignMappingEntity.LeftVariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent += GalneraConfigStatusOnUpdatingUDNIndexHandler;

                }
                if (AssignMappingEntity.RightVariableMappingEntity != null)
                {
                    AssignMappingEntity.RightVariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent += GalneraConfigStatusOnUpdatingUDNIndexHandler;

                }
            }
            
            if(AccessMappingEntity != null)
            {
                if(AccessMappingEntity.VariableMappingEntity!= null)
                {
                    AccessMappingEntity.VariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent += GalneraConfigStatusOnUpdatingUDNIndexHandler;
                }
            }
        }

        /// <summary>
        /// Mirror of Events, detaching the same handlers from the entities the fields hold now. It
        /// must see the same instances Events saw; if a field were replaced in between, the old
        /// entity would stay subscribed.
        /// </summary>
        private void RemoveEvents()
        {
            contentPanel.LostFocus -= MainStackPanel_LostFocus;
            if (VariableMappingEntity != null)
            {
                VariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent -= GalneraConfigStatusOnUpdatingUDNIndexHandler;

            }
            if (AssignMappingEntity != null)
            {
                if(AssignMappingEntity.LeftVariableMappingEntity != null)
                {
                    AssignMappingEntity.LeftVariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent -= GalneraConfigStatusOnUpdatingUDNIndexHandler;

                }
                if(AssignMappingEntity.RightVariableMappingEntity != null)
                {
                    AssignMappingEntity.RightVariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent -= GalneraConfigStatusOnUpdatingUDNIndexHandler;

                }
            }
            
            if(AccessMappingEntity != null)
            {
                if(AccessMappingEntity.VariableMappingEntity!= null)
                {
                    AccessMappingEntity.VariableMappingEntity.SetGalneraConfigStatusOnUpdatingUDNIndexEvent -= GalneraConfigStatusOnUpdatingUDNIndexHandler;
                }
            }
        }

        /// <summary>
        /// Reads each supported property from the parameter by exact name. For each one found, it
        /// stores the value in its field and builds the editor for it. A value of another type
        /// becomes null through the as cast, and the editor is still constructed with that null.
        /// Lookups run in a fixed order, and later ones overwrite fields set by earlier ones, as
        /// the background and screen jumper blocks do.
        /// </summary>
        public void LoadFrom()
        {
            // The parameterless GetProperties returns only public properties, so non-public
            // members of the parameter are never matched by any lookup below.
            PropertyInfo[] propertyInfos = GalneraParameter.GetType().GetProperties();

            FieldInfo fieldInfo = propertyInfos.GetType().GetField("GalneraEditState", BindingFlags.Static | BindingFlags.Public);
            if (fieldInfo != null)
            {
                object jj = fieldInfo.GetValue(null);
            }

            // Seeds the edit state from the parameter, so codes whose validation sets no state
            // write back the value they started with. If the property is missing or its value is
            // not a GalneraEditStates, the field keeps the enum's default value.
            PropertyInfo GalneraEditStateProperty = propertyInfos.FirstOrDefault(p => p.Name.Equals("GalneraEditState"));
            if (GalneraEditStateProperty != null)
            {
                object GalneraEditObj = GalneraEditStateProperty.GetValue(GalneraParameter);
                if(GalneraEditObj is EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates)
                {
                    EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates GalneraEdit = (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates)GalneraEditObj;
                    GalneraEditState = GalneraEdit;
                }

            }




            // The switch definition gets no section of its own; it is bound to the combo box in
            // the XAML, which AddUserControls makes visible only for GalneraCode 102.
            PropertyInfo switchDefinitionPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("SwitchDefinitionMapping"));

            if (switchDefinitionPropertyInfo != null)
            {
                SwitchDefinitionMapping = switchDefinitionPropertyInfo.GetValue(GalneraParameter) as SwitchDefinitionMapping;
                switchDefinitionComboBox.DataContext = SwitchDefinitionMapping;
            }

            // Must run before the input box definition and screen jumper lookups, because both use
            // this field.
            PropertyInfo variableMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("VariableMappingEntity"));

            if (variableMappingPropertyInfo != null)
            {
                VariableMappingEntity = variableMappingPropertyInfo.GetValue(GalneraParameter) as VariableMappingEntity;
                VariableMappingUC = new MappingUserControl(VariableMappingEntity, false);

            }

            // The access section is offered for several codes. Its nested variable mapping is
            // validated only when IsAccessApplied is set.
            PropertyInfo accessMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("AccessMappingEntity"));

            if (accessMappingPropertyInfo != null)
            {
                AccessMappingEntity = accessMappingPropertyInfo.GetValue(GalneraParameter) as AccessMappingEntity;
                AccessMappingUC = new AccessMappingUserControl(AccessMappingEntity);

            }



            // Three lookups can fill the background field, and each match replaces the one before.
            // So the last name found wins: for a parameter exposing both BackgroundMappingEntity
            // and BackgroundEntities, the field and its editor end up built from
            // BackgroundEntities. This first lookup accepts either of two names and takes
            // whichever GetProperties lists first.
            PropertyInfo backgroundMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("BackgroundMappingEntity") || p.Name.Equals("BackgroundCommonEntities"));

            if (backgroundMappingPropertyInfo != null)
            {
                BackgroundMappingEntity = backgroundMappingPropertyInfo.GetValue(GalneraParameter) as BackgroundMappingEntity;
                BackgroundMappingConfigUC = new BackgroundMappingConfigUC(BackgroundMappingEntity);
            }

            PropertyInfo backgroundMapping_InputBoxPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("BackgroundEntities"));

            if (backgroundMapping_InputBoxPropertyInfo != null)
            {
                BackgroundMappingEntity = backgroundMapping_InputBoxPropertyInfo.GetValue(GalneraParameter) as BackgroundMappingEntity;
                BackgroundMappingConfigUC = new BackgroundMappingConfigUC(BackgroundMappingEntity);
            }

            // Only this variant also passes GalneraCode to the background editor's constructor.
            // When it matches, it overrides the two lookups above.
            PropertyInfo BackgroundMappingForCombobox_IndicatorPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("BackgroundMappingForCombobox_Indicator"));

            if (BackgroundMappingForCombobox_IndicatorPropertyInfo != null)
            {
                BackgroundMappingEntity = BackgroundMappingForCombobox_IndicatorPropertyInfo.GetValue(GalneraParameter) as BackgroundMappingEntity;
                BackgroundMappingConfigUC = new BackgroundMappingConfigUC(BackgroundMappingEntity, GalneraBaseHelperFacade.GalneraCode);
            }

            PropertyInfo fontMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("FontMappingEntity"));

            if (fontMappingPropertyInfo != null)
            {
                FontMappingEntity = fontMappingPropertyInfo.GetValue(GalneraParameter) as FontMappingEntity;
                FontMappingUC = new FontMappingUserControl(FontMappingEntity);
            }

            // Must stay after the font lookup, because the layout editor is given
            // FontMappingEntity. That field is still null if the font property was not found.
            PropertyInfo layoutMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("LayoutMapping"));

            if (layoutMappingPropertyInfo != null)
            {
                LayoutMapping = layoutMappingPropertyInfo.GetValue(GalneraParameter) as LayoutMapping;
                LayoutUC = new LayoutUserControl(LayoutMapping, FontMappingEntity);
            }

            PropertyInfo inputboxStyleMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("InputboxStyleMapping"));

            if (inputboxStyleMappingPropertyInfo != null)
            {
                InputboxStyleMapping = inputboxStyleMappingPropertyInfo.GetValue(GalneraParameter) as InputboxStyleMapping;
                InputboxStyleUserControl = new InputboxStyleUserControl(InputboxStyleMapping);
            }

            // Passes VariableMappingEntity.VariableClassTypeList from the earlier lookup. A
            // parameter that exposes DefinitionMapping therefore also needs a non-null
            // VariableMappingEntity for this step to succeed.
            PropertyInfo inputBoxDefPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("DefinitionMapping"));

            if (inputBoxDefPropertyInfo != null)
            {
                InputboxDefinitionMapping = inputBoxDefPropertyInfo.GetValue(GalneraParameter) as InputboxDefinitionMapping;
                InputboxDefinitionUC = new InputboxDefinitionEntities.DefinitionMappingUserControl(InputboxDefinitionMapping, VariableMappingEntity.VariableClassTypeList);

            }


         
            // The assign mapping carries its own left and right variable mappings; Events
            // subscribes to those rather than to the general VariableMappingEntity.
            PropertyInfo AssignControlMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("AssignMappingEntity"));

            if (AssignControlMappingPropertyInfo != null)
            {
                AssignMappingEntity = AssignControlMappingPropertyInfo.GetValue(GalneraParameter) as AssignMappingEntity;
                AssignVariableMappingUC = new AssignVariableMappingUC(AssignMappingEntity);
            }

            PropertyInfo optionMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("OptionMapping"));

            if (optionMappingPropertyInfo != null)
            {
                OptionMapping = optionMappingPropertyInfo.GetValue(GalneraParameter) as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping.OptionMapping;
                OptionMappingUC = new OptionMappingUserControl(OptionMapping);
            }

            // Switch, assign and indicator backgrounds each hold separate on and off state
            // entities. GalneraStateValidate checks and prunes both states for these codes.
            PropertyInfo switchBackgroundMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("SwitchBackgroundMapping"));

            if (switchBackgroundMappingPropertyInfo != null)
            {
                SwitchBackgroundMapping = switchBackgroundMappingPropertyInfo.GetValue(GalneraParameter) as SwitchBackgroundMapping;
                SwitchBackgroundStateUC = new SwitchBackgroundStateUC(SwitchBackgroundMapping);
            }

            PropertyInfo AssignControlBackgroundPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("AssignBackgroundMapping"));

            if (AssignControlBackgroundPropertyInfo != null)
            {
                AssignBackgroundMapping = AssignControlBackgroundPropertyInfo.GetValue(GalneraParameter) as AssignBackgroundMapping;
                AssignBackgroundStateUC = new AssignBackgroundStateUC(AssignBackgroundMapping);
            }

            PropertyInfo BorderMappingEntityPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("BorderMappingEntity"));

            if (BorderMappingEntityPropertyInfo != null)
            {
                BorderMappingEntity = BorderMappingEntityPropertyInfo.GetValue(GalneraParameter) as BorderMappingEntity;
                BorderMappingUC = new BorderMappingUserControl(BorderMappingEntity);
            }

            // The text, date and clock mappings only feed their editor sections;
            // GalneraStateValidate does not read them.
            PropertyInfo TextMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("TextVariableMappingEntity"));

            if (TextMappingPropertyInfo != null)
            {
                TextMapping = TextMappingPropertyInfo.GetValue(GalneraParameter) as TextVariableMappingEntity;
                TextMappingUC = new TextVariableMappingUserControl(TextMapping);
            }

            PropertyInfo dateMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("DateVariableMappingEntity"));

            if (dateMappingPropertyInfo != null)
            {
                DateVariableMappingEntity = dateMappingPropertyInfo.GetValue(GalneraParameter) as DateVariableMappingEntity;
                DateVariableMappingUC = new DateVariableMappingUC(DateVariableMappingEntity);
            }

            PropertyInfo clockMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("ClockVariableMappingEntity"));

            if (clockMappingPropertyInfo != null)
            {
                ClockVariableMappingEntity = clockMappingPropertyInfo.GetValue(GalneraParameter) as ClockVariableMappingEntity;
                ClockVariableMappingUC = new ClockVariableMappingUC(ClockVariableMappingEntity);
            }


            PropertyInfo IndicatorBackgroundMappingPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("IndicatorBackgroundMapping"));

            if (IndicatorBackgroundMappingPropertyInfo != null)
            {
                IndicatorBackgroundMapping = IndicatorBackgroundMappingPropertyInfo.GetValue(GalneraParameter) as IndicatorBackgroundMapping;
                IndicatorBackgroundStateUC = new IndicatorBackgroundStateUC(IndicatorBackgroundMapping);
            }

            // For screen jumpers, the general variable-mapping field is replaced by the jumper's
            // own variable mapping. Events then subscribes to that entity, and RemoveEvents later
            // detaches from the same one. This step needs ScreenJumperDefinitionMapping to be
            // non-null whenever the property exists.
            PropertyInfo ScreenJumperDefPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("ScreenJumperDefinitionMapping"));

            if (ScreenJumperDefPropertyInfo != null)
            {

                ScreenJumperDefinitionMapping = ScreenJumperDefPropertyInfo.GetValue(GalneraParameter) as ScreenJumperDefinitionMapping;
                VariableMappingEntity = ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity;
                ScreenJumperDefinitionUC = new ScreenJumperDefinitionEntities.DefinitionMappingUserControl(ScreenJumperDefinitionMapping);
            }
            // Last lookup; the date-time definition is not read anywhere in validation.
            PropertyInfo DateTimeDefPropertyInfo = propertyInfos.FirstOrDefault(p => p.Name.Equals("DateTimeDefinitionMapping"));

            if (DateTimeDefPropertyInfo != null)
            {
                DateTimeDefinitionMapping = DateTimeDefPropertyInfo.GetValue(GalneraParameter) as DateTimeDefinitionMapping;

                DateTimeDefinitionUC = new DateTimeDefinitionEntities.DefinitionMappingUserControl(DateTimeDefinitionMapping);
            }
        }

        /// <summary>
        /// Fills contentPanel with the editor sections for the current GalneraCode, in display
        /// order, skipping null fields. Codes not listed here add nothing. Each case except 102
        /// clears the panel first. A WPF element can have only one parent, and each case adds each
        /// field at most once.
        /// </summary>
        public void AddUserControls()
        {
            switch(GalneraBaseHelperFacade.GalneraCode)
            {
                //Input Box
                case 100:
                    // Input box: the variable, definition and background sections shown here are
                    // the ones GalneraStateValidate requires for code 100; font, layout and style
                    // are not validated.
                    contentPanel.Children.Clear();

                    if (VariableMappingUC != null)
                        contentPanel.Children.Add(VariableMappingUC);

                    if (InputboxDefinitionUC != null)
                        contentPanel.Children.Add(InputboxDefinitionUC);
                    
                    if(AccessMappingUC != null)
                        contentPanel.Children.Add(AccessMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    if (LayoutUC != null)
                        contentPanel.Children.Add(LayoutUC);

                    if (InputboxStyleUserControl != null)
                        contentPanel.Children.Add(InputboxStyleUserControl);
                    break;

                //Date Time Based On PLC
                case 101:
                    // Date-time based on PLC: no background section, and validation for code 101
                    // checks only the access variable.
                    contentPanel.Children.Clear();

                    if (DateTimeDefinitionUC != null)
                        contentPanel.Children.Add(DateTimeDefinitionUC);

                    if (AccessMappingUC != null)
                        contentPanel.Children.Add(AccessMappingUC);
                   
                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    break;

                //Switch Control
                case 102:

                    
                    // Only this code makes the switch definition combo box and its label visible;
                    // the combo box was bound to SwitchDefinitionMapping in LoadFrom.
                    switchDefinitionComboBox.Visibility = Visibility.Visible;
                    comboLabel.Visibility = Visibility.Visible;
                                        
                    if (VariableMappingUC != null)
                        contentPanel.Children.Add(VariableMappingUC);

                    if (AccessMappingUC != null)
                        contentPanel.Children.Add(AccessMappingUC);

                    if (SwitchBackgroundStateUC != null)
                        contentPanel.Children.Add(SwitchBackgroundStateUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    break;
                //Screen Jumper
                case 103:
                    // Screen jumper: the definition section edits the mapping whose type decides,
                    // in validation, whether its variable mapping or its own IsValid is used.
                    contentPanel.Children.Clear();
                    if(ScreenJumperDefinitionUC!=null)
                        contentPanel.Children.Add(ScreenJumperDefinitionUC);

                    if (AccessMappingUC != null)
                        contentPanel.Children.Add(AccessMappingUC);

                    if(BorderMappingUC!=null)
                        contentPanel.Children.Add(BorderMappingUC);
                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);
                    break;


                //Navigation Button
                case 104:

                    // Navigation button: border and background only. Code 104 has no validation
                    // case, so its edit state is only written back unchanged.
                    contentPanel.Children.Clear();

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);
                    // The background section stays in place, but its colour label and picker are
                    // hidden afterwards; Hidden keeps their layout space, unlike Collapsed.
                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    //Font Not Required
                    BackgroundMappingConfigUC.ColorLabel.Visibility = Visibility.Hidden;
                    BackgroundMappingConfigUC.ColorPicker.Visibility = Visibility.Hidden;

                    break;
                //Assign Control
                case 105:

                    // Assign control: the operand section holds both variables, whose validity
                    // depends on the assign type.
                    contentPanel.Children.Clear();

                    if (AssignVariableMappingUC != null)
                        contentPanel.Children.Add(AssignVariableMappingUC);

                    if (AccessMappingUC != null)
                        contentPanel.Children.Add(AccessMappingUC);

                    if (AssignBackgroundStateUC != null)
                        contentPanel.Children.Add(AssignBackgroundStateUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    break;
                //TextLabel
                case 200:
                    contentPanel.Children.Clear();

                    if (BorderMappingUC != null)
                    {
                        // Text labels show only the border section, with its BorderGrid hidden.
                        // Code 200 has no validation case.
                        BorderMappingUC.BorderGrid.Visibility = Visibility.Hidden;
                        contentPanel.Children.Add(BorderMappingUC);
                    }


                        

                    break;

                //Image
                case 201:
                    // Image: only the background is validated for code 201; the border section is
                    // shown but not checked.
                    contentPanel.Children.Clear();

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);
                    break;

                //ComboBox
                case 301:
                    // Combo box: like the input box layout but with option mapping in place of the
                    // definition and no access section. Option, font and layout settings do not
                    // take part in validation.
                    contentPanel.Children.Clear();

                    if (VariableMappingUC != null)
                        contentPanel.Children.Add(VariableMappingUC);

                    if (OptionMappingUC != null)
                        contentPanel.Children.Add(OptionMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    if (LayoutUC != null)
                        contentPanel.Children.Add(LayoutUC);

                    if (InputboxStyleUserControl != null)
                        contentPanel.Children.Add(InputboxStyleUserControl);
                    break;

                //TextBlock
                case 300:
                    // TextBlock: the text mapping is shown but not validated; only the background
                    // decides the state for code 300.
                    contentPanel.Children.Clear();

                    if (TextMappingUC != null)
                        contentPanel.Children.Add(TextMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    break;

                //Indicator Control
                case 302:
                    // Indicator: validation checks the variable and both indicator background
                    // states, but not the border or font.
                    contentPanel.Children.Clear();

                    if (VariableMappingUC != null)
                        contentPanel.Children.Add(VariableMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    if (IndicatorBackgroundStateUC != null)
                        contentPanel.Children.Add(IndicatorBackgroundStateUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    break;

                //Clock
                case 303:
                    // Clock and date share one layout: their own mapping section, then border,
                    // background and font, with only the background validated.
                    contentPanel.Children.Clear();

                    if (ClockVariableMappingUC != null)
                        contentPanel.Children.Add(ClockVariableMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    break;
                //Date
                case 304:
                    contentPanel.Children.Clear();

                    if (DateVariableMappingUC != null)
                        contentPanel.Children.Add(DateVariableMappingUC);

                    if (BorderMappingUC != null)
                        contentPanel.Children.Add(BorderMappingUC);

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);

                    if (FontMappingUC != null)
                        contentPanel.Children.Add(FontMappingUC);

                    break;
                //DateTimeControl

                case 600:
                    // Date-time control: background section only; validation for code 600 prunes
                    // images but sets no state.
                    contentPanel.Children.Clear();

                    if (BackgroundMappingConfigUC != null)
                        contentPanel.Children.Add(BackgroundMappingConfigUC);
                        break;

            }
        }




        /// <summary>
        /// Focus leaving any field in the panel refreshes the state, so the parameter's
        /// GalneraEditState follows edits as they happen.
        /// </summary>
        void MainStackPanel_LostFocus(object sender, RoutedEventArgs e)
        {
            GalneraStateValidate();
        }

        /// <summary>
        /// Raised by the variable-mapping entities on a UDN-index update, so changes made through
        /// those entities also refresh the state.
        /// </summary>
        private void GalneraConfigStatusOnUpdatingUDNIndexHandler()
        {
            GalneraStateValidate();
        }

        /// <summary>
        /// Recomputes the edit state for the current GalneraCode and writes it to the parameter.
        /// Checks mostly combine with the non-short-circuit &amp;, so every IsValid in a case is
        /// read even after one is false; true &amp; false &amp; true gives false. Each case reads
        /// its entities without null checks, so the parameter must supply them for that code. Most
        /// cases also prune background images on every run, whatever the outcome. Codes with no
        /// case, and 600, leave GalneraEditState as it was before the write-back.
        /// </summary>
        private void GalneraStateValidate()
        {
            bool Validate = true;
            switch (GalneraBaseHelperFacade.GalneraCode)
            {
                //InputBox
                case 100:

                    // The definition, variable and background must all be valid. The access
                    // variable counts only when access is applied, so an incomplete access
                    // variable is ignored otherwise.
                    Validate = Validate & InputboxDefinitionMapping.IsValid;
                    Validate = Validate & VariableMappingEntity.IsValid;
                    Validate = Validate & BackgroundMappingEntity.IsValid;

                    if (AccessMappingEntity.IsAccessApplied)
                        Validate = Validate & AccessMappingEntity.VariableMappingEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    // Pruning runs after the state is set and regardless of it, passing the entity
                    // its own fill type and path collection.
                    if (BackgroundMappingEntity != null)
                    {
                        BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (BackgroundMappingEntity.FillType, BackgroundMappingEntity.BackgroundPathCollection);
                    }

                    break;
                    ////DateTime Based On PLC
                    case 101:

                    // Only the access variable is checked here. With access not applied, Validate
                    // stays at its starting true and the state becomes IsValid.
                    if (AccessMappingEntity.IsAccessApplied)
                        Validate = Validate & AccessMappingEntity.VariableMappingEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }
                    break;


                //Switch Control
                case 102:

                    // The variable and both switch state backgrounds must be valid; any one false
                    // makes the whole result Invalid.
                    Validate = Validate & VariableMappingEntity.IsValid;
                    Validate = Validate & SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.IsValid;
                    Validate = Validate & SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.IsValid;

                    if (AccessMappingEntity.IsAccessApplied)
                        Validate = Validate & AccessMappingEntity.VariableMappingEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    // Each state is pruned with its own collection: the off state with the
                    // OFF-state paths and the on state with the ON-state paths.
                    SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType, SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundPathCollectionForOFFState);
                    SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                        (SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FillType, SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundPathCollectionForONState);
                    break;

                //Screen Jumper
                case 103:

                    // A SettingBaseControl jumper is judged by its own variable mapping; any other
                    // jumper type by the definition's IsValid. Both paths also require a valid
                    // background.
                    if (ScreenJumperDefinitionMapping.ScreenJumperType == ScreenJumperType.SettingBaseControl)
                        Validate = Validate & ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.IsValid;
                    else
                        Validate = Validate & ScreenJumperDefinitionMapping.IsValid;

                    Validate = Validate & BackgroundMappingEntity.IsValid;

                    if (AccessMappingEntity.IsAccessApplied)

                        Validate = Validate & AccessMappingEntity.VariableMappingEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (BackgroundMappingEntity.FillType, BackgroundMappingEntity.BackgroundPathCollection);

                    break;



                //Image
                case 201:
                    // Plain assignment rather than &, so the background alone decides the state.
                    Validate =  BackgroundMappingEntity.IsValid;
                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }
                    break;

                

                //Combobox
                case 301:

                    // Uses short-circuit &&, so the background's IsValid is read only when the
                    // variable mapping is valid; the outcome matches the & form.
                    if (VariableMappingEntity.IsValid && BackgroundMappingEntity.IsValid)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }


                    BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (BackgroundMappingEntity.FillType, BackgroundMappingEntity.BackgroundPathCollection);

                    break;

                //TextBlock
                case 300:

                    // Only the background decides the state; the pruning after it runs either way.
                    if (BackgroundMappingEntity.IsValid)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }


                    BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (BackgroundMappingEntity.FillType, BackgroundMappingEntity.BackgroundPathCollection);

                    break;

                //Indicator Control
                case 302:
                    // Unlike the switch case, the access mapping is not checked for indicators.
                    Validate = Validate & VariableMappingEntity.IsValid;
                    Validate = Validate & IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.IsValid;
                    Validate = Validate & IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType, IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForOFFState);
                    IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                        (IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType, IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForONState);

                    break;




                //DateTimeControl

                case 600:

                    // Only pruning runs for this code. The edit state stays as read in LoadFrom or
                    // as left by an earlier run, and is then written back.
                    BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (BackgroundMappingEntity.FillType, BackgroundMappingEntity.BackgroundPathCollection);
                    break;

                 //Date
                case 304:

                    // Date and clock are each judged by the background alone, with no pruning
                    // step.
                    Validate = BackgroundMappingEntity.IsValid;
                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    break;

                //Clock
                case 303:

                    Validate = BackgroundMappingEntity.IsValid;
                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    break;
                //Assign Control
                case 105:

                    // The left variable is always required. The right variable counts only when
                    // VarTypes is Bit or Word. For DirectValue, a non-null direct value is
                    // required instead, and any other type needs neither. Example: VarTypes is
                    // DirectValue and DirectValue is null, so the result is false even if every
                    // mapping is valid.
                    Validate = Validate & AssignMappingEntity.LeftVariableMappingEntity.IsValid;

                    if(AssignMappingEntity.VarTypes==VariableTypes.Bit
                        ||
                        AssignMappingEntity.VarTypes == VariableTypes.Word)

                    Validate = Validate & AssignMappingEntity.RightVariableMappingEntity.IsValid;

                    if(AssignMappingEntity.VarTypes==VariableTypes.DirectValue)
                    {
                        if(AssignMappingEntity.DirectValue != null)
                        {
                            // && true leaves Validate unchanged; only the null branch can change
                            // the result.
                            Validate = Validate && true;
                        }
                        else
                        {
                            Validate = false;
                        }
                    }

                    // Both assign background states must be valid as well, and both are pruned
                    // with their own ON or OFF path collections below.
                    Validate = Validate & AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.IsValid;
                    Validate = Validate & AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.IsValid;

                    if (AccessMappingEntity.IsAccessApplied)
                        Validate = Validate & AccessMappingEntity.VariableMappingEntity.IsValid;

                    if (Validate)
                    {
                        GalneraEditState = GalneraEditStates.IsValid;
                    }
                    else
                    {
                        GalneraEditState = GalneraEditStates.Invalid;
                    }

                    AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                            (AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType, AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundPathCollectionForOFFState);
                    AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose
                        (AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType, AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundPathCollectionForONState);
                    break;
            }
            // Writes the result back by name, like the reads in LoadFrom, so the caller's object
            // sees it. The write is skipped if the parameter has no such property. SetValue throws
            // if the property has no setter or cannot hold a GalneraEditStates value.
            PropertyInfo GalneraEditStatePropertyInfo = GalneraParameter.GetType().GetProperty("GalneraEditState");

            if (GalneraEditStatePropertyInfo != null)
            {
                
                GalneraEditStatePropertyInfo.SetValue(GalneraParameter, GalneraEditState);
            }

        }

        /// <summary>
        /// Detaches the handlers on unload, so the entities' events no longer hold a reference to
        /// this control or trigger its validation.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            RemoveEvents();
        }
    }
}
