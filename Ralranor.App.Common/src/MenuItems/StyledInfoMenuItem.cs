using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// Expandable info row whose image, title font, colors and accessibility label switch between a
    /// closed and an opened variant. Starts closed.
    /// </summary>
    public class StyledInfoMenuItem : InfoItem
    {
        private bool _didInitCurrents = false;

        public InfoItemColorsModel Colors { get; set; }

        /// <summary>
        /// Creates a styled inefmenu item.
        /// </summary>
        /// <param name="colors"></param>
        public StyledInfoMenuItem(InfoItemColorsModel colors = null)
        {
            // A null scheme falls back to the shared default, so every color getter below can read
            // Colors without a null check.
            Colors = colors ?? InfoItemColorsModel.DEFAULT;

            // Toggles the row. The current styling is updated before SubTitleIsVisible changes, so
            // bindings notified of the visibility change already read the matching image and
            // colors.
            SwitchInfoVisibility = new AsyncCommand(async () => 
            {                
                if (SubTitleIsVisible == VisibilityState.VISIBLE)
                {
                    SetCurrents(false);                    
                    SubTitleIsVisible = VisibilityState.INVISIBLE;
                }
                else
                {
                    SetCurrents(true);
                    SubTitleIsVisible = VisibilityState.VISIBLE; 
                }
                // ChangeState runs after the new state is stored, so its handlers see the toggled
                // value of IsOpened.
                await ChangeState.Execute();
            });

            // Initial closed styling. InfoImageClosed, TitleFont and Title are usually assigned
            // after the constructor, so the first getter of a current value applies SetCurrents
            // again.
            SubTitleIsVisible = VisibilityState.INVISIBLE;
            SetCurrents(false);
        }

        /// <summary>
        /// Current opened state.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return SubTitleIsVisible == VisibilityState.VISIBLE;
            }
        }

        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor TitleColor
        {
            get
            {
                return Colors.TitleColor;
            }
        }

        public IColor SubTitleColor
        {
            get
            {
                return Colors.SubTitleColor;
            }
        }

        public IColor TextViewContentColor
        {
            get
            {
                return Colors.TextViewContentColor;
            }
        }

        public IColor DividerColor
        {
            get
            {
                return Colors.DividerColor;
            }
        }

        /// <summary>
        /// Opens/closes the info content
        /// </summary>
        public ICommand SwitchInfoVisibility
        {
            get;
            private set;
        }

        /// <summary>
        /// Info image to use when closed
        /// </summary>
        public IImage InfoImageClosed
        {
            get;
            set;
        }

        /// <summary>
        /// Info image to use when opened
        /// </summary>
        public IImage InfoImageOpened
        {
            get;
            set;
        }

        /// <summary>
        /// Support custom accessibility label.
        /// </summary>
        public string AccessibilityLabel
        {
            get
            {
                return Get<string>();
            }
            set
            {
                Set<string>(value);                
            }
        }

        /// <summary>
        /// Control of tap events of the labels.
        /// </summary>
        public bool LabelsTapEnabled
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set<bool>(value);
            }
        }

        /// <summary>
        /// Current image color
        /// </summary>
        public IColor CurrentInfoImageColor
        {
            get
            {
                // Must be initialized here, not in the ctor.
                // The VisibilityState values aren't currently set
                // and after updating sutVisible inside the ctor, 
                // the CurrenInfoImage isn't updated anmore.
                // This indicates a dependency between the ctor params of the surrounding menuItem.
                if (!_didInitCurrents)
                {
                    _didInitCurrents = true;
                    SetCurrents(SubTitleIsVisible == VisibilityState.VISIBLE);
                }
                // Get and Set store by property name, so this color is kept apart from
                // CurrentTitleColor and CurrentSubTitleColor even though all three have the same
                // type.
                return Get<IColor>();                
            } 
            set
            {
                Set<IColor>(value);                 
            }
        }

        /// <summary>
        /// Current image
        /// </summary>
        public IImage CurrentInfoImage
        {
            get
            {
                // Must be initialized here, not in the ctor.
                // The VisibilityState values aren't currently set
                // and after updating sutVisible inside the ctor, 
                // the CurrenInfoImage isn't updated anmore.
                // This indicates a dependency between the ctor params of the surrounding menuItem.
                if (!_didInitCurrents) {                    
                    _didInitCurrents = true;
                    SetCurrents(SubTitleIsVisible == VisibilityState.VISIBLE);
                } 
                return Get<IImage>();
            }
            set
            {
                Set<IImage>(value);                
            }
        }

        /// <summary>
        /// Style variant of title
        /// </summary>
        public IFont CurrentTitleFont
        {
            get
            {
                // Must be initialized here, not in the ctor.
                // The VisibilityState values aren't currently set
                // and after updating sutVisible inside the ctor, 
                // the CurrenInfoImage isn't updated anmore.
                // This indicates a dependency between the ctor params of the surrounding menuItem.
                if (!_didInitCurrents) 
                {   
                    _didInitCurrents = true;
                    SetCurrents(SubTitleIsVisible == VisibilityState.VISIBLE);
                } 
                return Get<IFont>();
            }
            set
            {
                Set<IFont>(value);                
            }
        }

        /// <summary>
        /// Style variant of title
        /// </summary>
        public IColor CurrentTitleColor
        {
            get
            {
                // Must be initialized here, not in the ctor.
                // The VisibilityState values aren't currently set
                // and after updating sutVisible inside the ctor, 
                // the CurrenInfoImage isn't updated anmore.
                // This indicates a dependency between the ctor params of the surrounding menuItem.
                if (!_didInitCurrents)
                {
                    _didInitCurrents = true;
                    SetCurrents(SubTitleIsVisible == VisibilityState.VISIBLE);
                }
                return Get<IColor>();
            }
            set
            {
                Set<IColor>(value);
            }
        }


        /// <summary>
        /// Style variant of subtitle
        /// </summary>
        public IColor CurrentSubTitleColor
        {
            get
            {
                // Must be initialized here, not in the ctor.
                // The VisibilityState values aren't currently set
                // and after updating sutVisible inside the ctor, 
                // the CurrenInfoImage isn't updated anmore.
                // This indicates a dependency between the ctor params of the surrounding menuItem.
                if (!_didInitCurrents)
                {
                    _didInitCurrents = true;
                    SetCurrents(SubTitleIsVisible == VisibilityState.VISIBLE);
                }
                return Get<IColor>();
            }
            set
            {
                Set<IColor>(value);
            }
        }

        /// <summary>
        /// Sets the corresponding icon current according to the menuitem's  state.
        /// </summary>
        /// <param name="isOpen">Menu item is open indicator.</param>
        private void SetCurrents(bool isOpen)
        {            
            // Each assignment goes through Set, so the views bound to these properties are told
            // the new value.
            CurrentInfoImage = isOpen ? InfoImageOpened : InfoImageClosed;
            CurrentTitleFont = isOpen ? TitleFontOpened : TitleFont;
            CurrentInfoImageColor = isOpen ? Colors.InfoImageColorOpened : Colors.InfoImageColorClosed;
            CurrentTitleColor = isOpen ? Colors.TitleColorOpened : Colors.TitleColor;
            CurrentSubTitleColor = isOpen ? Colors.SubTitleColorOpened : Colors.SubTitleColor;
            // When open, the label adds ClosableText to the title, for example "Fares" becomes
            // "Fares " followed by ClosableText, so screen readers announce that the row can be
            // closed.
            AccessibilityLabel = isOpen ? Title + " " + ClosableText : Title;
        }
    }
}
