using System;
using System.Collections.Generic;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.PLVisualIcons.AssignControl.FendeTec;
using EVRELIO.PLVisualIcons.DateTime.FendeTec;
using EVRELIO.PLVisualIcons.InputBoxControl.FendeTec;
using EVRELIO.PLVisualIcons.SwitchControl.FendeTec;

namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Registry of the galnera kinds the designer places: each kind's code (the codes the galnera
    /// configuration window switches on) with the factory of its icon, which makes the edit-mode galnera.
    /// </summary>
    public class GalneraManager
    {
        private static GalneraManager _instance;

        private readonly Dictionary<long, Func<bool, IGalnera>> _factories = new Dictionary<long, Func<bool, IGalnera>>
        {
            { 100, InputBoxGalnera.CreateInstance },
            { 101, DateTimeGalnera.CreateInstance },
            { 102, SwitchGalnera.CreateInstance },
            { 105, AssignGalnera.CreateInstance }
        };

        private GalneraManager()
        {
        }

        public static GalneraManager Instance
        {
            get { return _instance ?? (_instance = new GalneraManager()); }
        }

        /// <summary>
        /// A new edit-mode galnera of the kind; null for a code no icon registers.
        /// </summary>
        public IGalnera GetGalnera(long galneraCode)
        {
            Func<bool, IGalnera> factory;
            return _factories.TryGetValue(galneraCode, out factory) ? factory(true) : null;
        }
    }
}
