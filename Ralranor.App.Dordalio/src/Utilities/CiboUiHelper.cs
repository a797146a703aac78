/*
 * Turns a header description into a short list of menu items that a caller can splice into a
 * larger menu. Each builder creates one styled header item and then a 10-point placeholder after
 * it. The title is set at text size 12, and the nav image, its size and color, and the nav task
 * are passed through. A 16-point placeholder goes in front unless the header is the first. The two
 * builders differ only in the header item type, where the second adds a center button with its own
 * title and command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Utilities
{
    /// <summary>
    /// Builds header rows for menus, each followed by a spacing placeholder.
    /// </summary>
    public static class CiboUiHelper
    {
        /// <summary>
        /// Optional nav arguments default to null and reach the header item unchanged; navTask is
        /// wrapped in an AsyncCommand even when it is null.
        /// </summary>
        public static List<MenuItem> CreateHeaderWithPlaceholder(
            string headerTitle,
            IImage navImage = null,
            float? navImageWidth = null,
            float? navImageHeight = null,
            IColor navImageColor = null,
            Func<Task> navTask = null,
            bool isFirstHeader = false)
        {
            // Only the nav image color comes from the caller; the header text always uses the
            // theme's header text color.
            var headerItemColorsModel = new HeaderItemColorsModel
            {
                NavImageColor = navImageColor,
                HeaderColor = DordalioColor.CiboHeaderTextColor
            };

            // headerItem and space below refer to this same list, so every Add and Insert changes
            // the one returned list.
            var menuItems = new List<MenuItem>();

            var headerItem = menuItems;
            var headerMenuItem = new StyledHeaderMenuItem(headerItemColorsModel)
            {
                Title = headerTitle,
                TextSize = 12f,
                NavImageResource = navImage,
                NavImageHeight = navImageHeight,
                NavImageWidth = navImageWidth,
                NavCommand = new AsyncCommand(navTask)
            };
            headerItem.Add(headerMenuItem);

            // A 10-point gap follows the header.
            menuItems.Add(new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>())
            {
                Spacing = 10.0f
            });

            var space = menuItems;
            // Headers other than the first get an extra 16-point gap above them. Example: a
            // non-first header yields [gap 16, header, gap 10], and the first yields [header, gap
            // 10].
            if (!isFirstHeader)
            {
                space.Insert(0, new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>())
                {
                    Spacing = 16.0f
                });
            }

            return space;
        }

        /// <summary>
        /// Takes the same header and spacing arguments as CreateHeaderWithPlaceholder, plus a
        /// required center button title and command. The result has the same layout: [gap 16,
        /// header, gap 10], or [header, gap 10] for the first header.
        /// </summary>
        public static List<MenuItem> CreateTwoButtonHeaderWithPlaceholder(
            string headerTitle,
            string centerButtonTitle,
            Func<Task> centerCommand,
            IImage navImage = null,
            float? navImageWidth = null,
            float? navImageHeight = null,
            IColor navImageColor = null,
            Func<Task> navTask = null,
            bool isFirstHeader = false)
        {
            var headerItemColorsModel = new HeaderItemColorsModel
            {
                NavImageColor = navImageColor,
                HeaderColor = DordalioColor.CiboHeaderTextColor
            };

            var buttonStyleModel = new ButtonStyleModel
            {
                ContentInsetsVertical = 4f, ContentInsetsHorizontal = 8f, CornerRadius = 4f
            };

            var switchStationButtonColorsModel = new ButtonColorsModel(new ButtonColors(
                DordalioColor.CiboButtonAddStationManuallyBackground,
                DordalioColor.CiboButtonAddStationManuallyContent,
                DordalioColor.CiboButtonAddStationManuallyBorder));

            var menuItems = new List<MenuItem>();

            var headerItem = menuItems;
            // The center button uses the add-station-manually colors and a compact style of 4/8
            // insets and radius 4.
            var headerMenuItem = new StyledTwoButtonHeaderMenuItem(switchStationButtonColorsModel, buttonStyleModel, headerItemColorsModel)
            {
                Title = headerTitle,
                TextSize = 12f,
                ButtonTextSize = 10f,
                CenterButtonTitle = centerButtonTitle,
                CenterButtonCommand = new AsyncCommand(centerCommand),
                NavImageResource = navImage,
                NavImageHeight = navImageHeight,
                NavImageWidth = navImageWidth,
                NavCommand = new AsyncCommand(navTask)
            };
            headerItem.Add(headerMenuItem);

            menuItems.Add(new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>())
            {
                Spacing = 10.0f
            });

            var space = menuItems;
            // As in the single-button builder, the 16-point gap is inserted at index 0, after the
            // 10-point gap has been appended, so it ends up above the header.
            if (!isFirstHeader)
            {
                space.Insert(0, new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>())
                {
                    Spacing = 16.0f
                });
            }

            // Both the list and its items are created fresh on each call, so a caller can add them
            // to a menu without sharing items with other headers.
            return space;
        }
    }
}
