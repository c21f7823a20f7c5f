// Stand-in for WPF's PresentationCore, which Mono doesn't have. The service's HeatMapViewModel
// shows its colour as a brush; the server and the tests load this assembly in its place, so that
// the type can be loaded and sent. Only the members the service calls are here.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }

    public static class Colors
    {
        public static Color White { get { return new Color { A = 255, R = 255, G = 255, B = 255 }; } }
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }

        public SolidColorBrush(Color color) { Color = color; }

        public Color Color { get; set; }
    }
}
