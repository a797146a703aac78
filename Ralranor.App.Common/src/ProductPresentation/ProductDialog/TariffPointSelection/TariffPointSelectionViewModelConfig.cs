/*
 * Settable options for the tariff point selection view model: three zoom levels, a default
 * location, a default radius and a flag to skip the view model.
 */
using System.Runtime.CompilerServices;
using Ralranor.Api.Core.Utilities;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    public class TariffPointSelectionViewModelConfig
    {
        public float StartZoom { get; set; }
        public float StationZoom { get; set; }
        public float HideMarkerZoomLevel { get; set; }
        public LatLngLocation DefaultLocation { get; set; }
        /// <summary>
        /// Starts at 800 unless a caller assigns another value.
        /// </summary>
        public int DefaultRadius { get; set; } = 800;
        public bool SkipTariffPointSelectionViewModel { get; set; }
    }
}
