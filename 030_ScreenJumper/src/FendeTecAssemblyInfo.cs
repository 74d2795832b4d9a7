using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.ScreenJumperGeometricalStyle))]
[assembly: TypeForwardedTo(typeof(EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.ScreenJumperOrthogonalConfiguration))]
[assembly: TypeForwardedTo(typeof(EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.ScreenJumperUserControl))]
