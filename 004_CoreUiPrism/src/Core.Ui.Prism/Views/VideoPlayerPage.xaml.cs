/*
 * Shows BtnPip only while the main display is in landscape, checking again whenever the page gets
 * a new size.
 */
using System;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views {
    public partial class VideoPlayerPage:ContentPage {
        /// <summary>
        /// Last allocated size; both start at 0, so the first real allocation always runs the
        /// check.
        /// </summary>
        private double _width;
        private double _height;

        public VideoPlayerPage() {
            this.InitializeComponent();
        }

        protected override void OnSizeAllocated(Double width,Double height) {
            base.OnSizeAllocated(width,height);
            if (_width != width || _height != height) {
                _width = width;
                _height = height;

                // Orientation comes from the device display, not from comparing width with height.
                BtnPip.IsVisible = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Orientation == Xamarin.Essentials.DisplayOrientation.Landscape;
            }
        }
    }

}
