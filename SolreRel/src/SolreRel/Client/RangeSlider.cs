using System.Windows.Controls;

namespace SolreRel.Client
{
    /// <summary>
    /// The time range slider of the suggest-assignment window. The window places and names it
    /// only; it uses no member of its own.
    /// </summary>
    public class RangeSlider : UserControl
    {
    }
}
