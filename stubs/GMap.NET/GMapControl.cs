// Stand-in for the GMap.NET map control, which no package registry here serves. A map renderer
// with its tile and geocoding servers isn't rebuilt: this plain control lets the client's
// MainWindow build and run, draws no map and finds no place.
using System.Windows.Controls;

namespace GMap.NET
{
    public enum AccessMode { ServerAndCache }

    public enum GeoCoderStatusCode { NotAvailable }

    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        public AccessMode Mode { get; set; }
    }
}

namespace GMap.NET.WindowsPresentation
{
    public class GMapControl : Control
    {
        public GMaps Manager { get { return GMaps.Instance; } }

        /// <summary>Would centre the map on the place found for the keywords; the stand-in has no geocoder.</summary>
        public GeoCoderStatusCode SetCurrentPositionByKeywords(string keys)
        {
            return GeoCoderStatusCode.NotAvailable;
        }
    }
}
