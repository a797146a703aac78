/*
 * A menu entry whose background, title and subtitle colours come from a colour model, plus an edit
 * image whose visibility starts hidden. The colour properties read through Colors on each access,
 * so replacing Colors changes what the next read returns.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Theme;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class DescriptionMenuItem : MenuItem, IStyledMenuItem<DescriptionItemColorsModel>
    {
        public DescriptionItemColorsModel Colors { get; set; }

        public DescriptionMenuItem(DescriptionItemColorsModel colors = null)
        {
            // A null argument falls back to the shared default model, so Colors starts non-null
            // even when no model is passed.
            Colors = colors ?? DescriptionItemColorsModel.DEFAULT;
            EditImageVisibility = VisibilityState.Invisible;
        }

        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor TitleColor => Colors.TitleColor;
        public IColor SubtitleColor => Colors.SubtitleColor;

        public ITextResource EditImageHint => Text.EDIT;

        public IImage EditImage
        {
            get => Get<ImageRessource>();
            set => Set(value);
        }

        public VisibilityState EditImageVisibility 
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
