/*
 * Describes a navigation bar with a title and three buttons, one on the left and two on the right,
 * each given by an image, a colour and a command.
 */
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class NavigationBarModel : MonitoredObject
    {
        /// <summary>
        /// Image and colour properties keep their values through the base class's Get and Set,
        /// while the three commands and Title are plain auto-properties that bypass that store.
        /// </summary>
        public IImage LeftButtonImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor LeftButtonColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ICommand LeftButtonCommand { get; set; }

        public IImage RightButtonImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor RightButtonColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ICommand RightButtonCommand { get; set; }

        public IImage SecondRightButtonImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor SecondRightButtonColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ICommand SecondRightButtonCommand { get; set; }
        public string Title { get; set; }
    }
}
