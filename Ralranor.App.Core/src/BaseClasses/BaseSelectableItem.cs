/*
 * Base for menu items with a selection state that swaps an indicator image of any type T between
 * an active and an inactive variant whenever IsSelected is assigned; each instance gets its own
 * GUID string as Id.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using System;

namespace Ralranor.App.Core.BaseClasses
{
    #region - IsSelected using simple property----------------------------------

    public abstract class BaseSelectableItem<T> : MenuItem, ISelectableItem<T>
    {
        private bool _isSelected;

        public BaseSelectableItem()
        {
            this.Id = Guid.NewGuid().ToString();
        }
        public T ActiveIndicatorImage { get; set; }
        public T InActiveIndicatorImage { get; set; }

        public T IndicatorImage { get => Get<T>(); set => Set(value); }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // The image is copied at assignment, so later changes to ActiveIndicatorImage or
                // InActiveIndicatorImage appear only after IsSelected is set again.
                IndicatorImage = value ? ActiveIndicatorImage : InActiveIndicatorImage;
            }
        }

        public string Id { get; }
    }
    #endregion
}
