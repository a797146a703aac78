/*
 * Represents one weekday as a toggleable menu entry that pairs the day with a selection flag and
 * exposes a checkmark image and a spoken-style hint derived from that flag. Setting IsSelected
 * stores the value through the base class and then raises change notifications for the two derived
 * properties, so bound views refresh the icon and the hint together.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.Theme;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class DayOfWeekMultipleChoiceItem : MenuItem
    {
        private readonly ICoreApp _coreApp;

        public DayOfWeekMultipleChoiceItem(ICoreApp coreApp, DayOfWeek dayOfWeek, bool selected)
        {
            this._coreApp = coreApp;
            DayOfWeek = dayOfWeek;
            IsSelected = selected;
        }

        public DayOfWeek DayOfWeek { get; }

        public bool IsSelected
        {
            get => Get<bool>();
            set
            {
                Set(value);
                // The hint and the image are computed on each read and raise no notifications of
                // their own, so without this call a bound view would keep the old checkmark and
                // hint.
                OnManyPropertiesChanged("CurrentCheckmarkImage", "TitleHint");
            }
        }

        public string TitleHint
        {
            get
            {
                string checkString = IsSelected ? _coreApp.GetService<IResourcesCacheService>().GetResString(Text.SELECTED) : _coreApp.GetService<IResourcesCacheService>().GetResString(Text.NOT_SELECTED);

                return Title + " " + checkString;
            }
        }

        public IImage CurrentCheckmarkImage
        {
            get
            {
                return IsSelected ? ActivatedCheckmarkImage : DeactivatedCheckmarkImage;
            }
        }

        public IImage ActivatedCheckmarkImage => CommonImageRessource.ICON_CHECKMARK_ACTIVE;
        public IImage DeactivatedCheckmarkImage => CommonImageRessource.ICON_CHECKMARK_INACTIVE;
    }
}
