using System;
using System.Collections.Generic;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl.RunMode;
using EVRELIO.PLVisualIcons.AssignControl.FendeTec;
using EVRELIO.PLVisualIcons.DateTime.FendeTec;
using EVRELIO.PLVisualIcons.ImageControl.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.IndicatorControl.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.IndicatorControl.FendeTec.RunMode;
using EVRELIO.PLVisualIcons.InputBoxControl.FendeTec;
using EVRELIO.PLVisualIcons.NumericLabelControl.FendeTec;
using EVRELIO.PLVisualIcons.RectangleShapeControl.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.RunMode;
using EVRELIO.PLVisualIcons.SwitchControl.FendeTec;
using EVRELIO.PLVisualIcons.TextControl.FendeTec.EditMode;
using EVRELIO.PLVisualIcons.TextControl.FendeTec.RunMode;

namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Registry of the galnera kinds the designer places: each kind's code (the codes the galnera
    /// configuration window switches on) with the factory of its icon, which makes the edit-mode galnera
    /// or, for run mode, the run-mode galnera; a kind without a factory makes its galneras directly, and
    /// a kind without a run-mode galnera (rectangle, image) has none in run mode.
    /// </summary>
    public class GalneraManager
    {
        private static GalneraManager _instance;

        private readonly Dictionary<long, Func<bool, IGalnera>> _factories = new Dictionary<long, Func<bool, IGalnera>>
        {
            { 100, InputBoxGalnera.CreateInstance },
            { 101, DateTimeGalnera.CreateInstance },
            { 102, SwitchGalnera.CreateInstance },
            { 103, isEditMode => isEditMode ? new ScreenJumperEditGalnera() : (IGalnera)new ScreenJumperRunGalnera() },
            { 104, isEditMode => isEditMode ? new RectangleShapeEditGalnera() : null },
            { 105, AssignGalnera.CreateInstance },
            { 201, isEditMode => isEditMode ? new ImageEditGalnera() : null },
            { 300, isEditMode => isEditMode ? new TextEditGalnera() : (IGalnera)new TextRunGalnera() },
            { 301, NumericLabelGalnera.CreateInstance },
            { 302, isEditMode => isEditMode ? new IndicatorEditGalnera() : (IGalnera)new IndicatorRunGalnera() },
            { 600, isEditMode => isEditMode ? new BackgroundEditGalnera() : (IGalnera)new BackgroundRunGalnera() }
        };

        private GalneraManager()
        {
        }

        public static GalneraManager Instance
        {
            get { return _instance ?? (_instance = new GalneraManager()); }
        }

        /// <summary>
        /// The registered kinds' codes: the designer's galnera catalog.
        /// </summary>
        public IEnumerable<long> GalneraCodes
        {
            get { return _factories.Keys; }
        }

        /// <summary>
        /// A new edit-mode (or run-mode) galnera of the kind; null for a code no icon registers.
        /// </summary>
        public IGalnera GetGalnera(long galneraCode, bool isEditMode = true)
        {
            Func<bool, IGalnera> factory;
            return _factories.TryGetValue(galneraCode, out factory) ? factory(isEditMode) : null;
        }
    }
}
