/*
 * Base view model for PIN entry dialogs. Assigning Pin runs ValidatePinCommand automatically once
 * the new value's length equals PinLength, so the entry checks itself without a submit button.
 * Subclasses supply ValidatePinCommand and CloseCommand and set the header and error text.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    public class PinViewModel : ViewModel, IPinViewModel
    {
        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        public int PinLength { get; set; }

        public PinViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }

        public ITextResource Header
        {
            get => Get<ITextResource>();
            set => Set(value);
        }
        
        public ITextResource PinError
        {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public bool PinErrorEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }

        public string Pin
        {
            get => Get<string>();
            set
            {
                // Length is checked only when Set returns true.
                if (Set(value))
                {
                    // With PinLength 4, typing "123" does nothing and "1234" triggers validation.
                    if (value.Length == PinLength)
                    {
                        // The returned task is not awaited, so the setter returns before
                        // validation finishes.
                        ValidatePinCommand?.Execute();
                    }
                }
            }
        }

        public IImage HidePasswordImage => CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW;

        public IImage ShowPasswordImage => CommonImageRessource.ICON_INPUT_PASSWORD_VIEW;

        public ITextResource PinLabel => Text.PIN;

        public ICommand CloseCommand { get; set; }
        public ICommand ValidatePinCommand { get; set; }
        public IImage CloseImage { get; set; }

        public IColor HeaderColor => CommonColor.PINHeader;
    }
}
