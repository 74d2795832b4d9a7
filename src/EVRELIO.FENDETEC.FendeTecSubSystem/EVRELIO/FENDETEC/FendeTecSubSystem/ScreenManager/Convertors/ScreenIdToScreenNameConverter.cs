/*
 * Data-binding converter between screen ids and screen names, with lookups done through the
 * ScreenManager singleton. Convert accepts either a sequence of ids and returns a list of names,
 * or a single id and returns one name. ConvertBack maps a single name back to its id. Id 0 stands
 * for no screen in both directions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.Convertors {
    public class ScreenIdToScreenNameConverter : IValueConverter {
        public ScreenIdToScreenNameConverter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // this handles the screen Id list
            if (value is IEnumerable<long>) {
                IEnumerable<long> screenIdCollection = (IEnumerable<long>)value;
                List<string> screenNames = new List<string>();
                Screen foundScreen;
                
                // Ids of 0, and ids with no matching screen, are dropped, so the result can be
                // shorter than the input: ids {3, 0, 9} with only screen 3 known give a single
                // name.
                foreach (var screenId in screenIdCollection) {
                    if (screenId != 0) {
                        foundScreen = ScreenManager.Instance.GetScreen(screenId);
                        if (foundScreen != null) {
                            screenNames.Add(foundScreen.Name);
                        }
                    }
                }
                return screenNames;
            // this handles the next screen
            } else if (value is long) {
                long screenId = (long)value;
                string screenName = null;
                Screen foundScreen;
                
                // Returns null for id 0 or for an unknown id, the same result as for a value of
                // any other type.
                if (screenId != 0) {
                    foundScreen = ScreenManager.Instance.GetScreen(screenId);
                    if (foundScreen != null) {
                        screenName = foundScreen.Name;
                    }
                }
                return screenName;
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(value is string) {
                long screenId = 0;
                string screenName = (string)value;
                
                if (screenName != null) {
                    // Takes the id of the first screen whose name matches exactly, using a
                    // case-sensitive ordinal comparison; if no screen matches, the boxed long 0 is
                    // returned.
                    foreach (var screen in ScreenManager.Instance.GetScreens()) {
                        if (screenName.Equals(screen.Name)) {
                            screenId = screen.ScreenId;
                            break;
                        }
                    }
                }
                return screenId;
                

            } else if (value is IEnumerable<string>) {
                throw new NotImplementedException();
            }
            return null;
        }
    }
}
