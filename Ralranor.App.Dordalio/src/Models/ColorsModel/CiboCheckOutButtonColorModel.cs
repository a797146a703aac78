/*
 * Builds the check-out button colors from theme values. The first set of background, content and
 * border colors is for the normal state; the second set is for the disabled state. It passes no
 * other settings to the base.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Models.ColorsModel
{
    public class CiboCheckOutButtonColorModel : ButtonColorsModel
    {
        public CiboCheckOutButtonColorModel() : base(new ButtonColors(DordalioColor.CiboCheckOutButtonBackground,
                                                                     DordalioColor.CiboCheckOutButtonContent,
                                                                     DordalioColor.CiboCheckOutButtonBorder),
                                                     new ButtonColors(DordalioColor.CiboCheckOutButtonDisabledBackground,
                                                                     DordalioColor.CiboCheckOutButtonDisabledContent,
                                                                     DordalioColor.CiboCheckOutButtonDisabledBorder))
        {
        }
    }
}
