/*
 * Base model for one product presentation group that resolves the group's image and info text
 * once, at construction, and exposes a display name and an id taken from the group's title. The
 * constructor stores the app and group before calling InitializeGroup, which reads both. Image and
 * info are looked up by named resources through StaticCommonProductPresentationUtil, and stay null
 * when the lookup yields nothing.
 */
using System.Linq;
using Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
   public class GroupModelBase : MonitoredObject
   {
      public ProductPresentationGroup ProductPresentationGroup { get; }

      protected ICoreApp CoreApp { get; }

      public GroupModelBase(ICoreApp coreApp, ProductPresentationGroup productPresentationGroup, Id testAutomationId)
      {
         CoreApp = coreApp;
         ProductPresentationGroup = productPresentationGroup;

         TestAutomationId = (string)testAutomationId;

         // Must run after CoreApp and ProductPresentationGroup are assigned, because it reads
         // both.
         InitializeGroup();
      }

      private void InitializeGroup()
      {
         // The null-conditional chain gives null when Images, NamedRessource, a GROUP_IMAGE entry
         // or its Res is missing; GroupImage is only assigned when the lookup reports success.
         string groupImageValue = ProductPresentationGroup
            .Images?.NamedRessource?.FirstOrDefault(nr => nr.Name == NamedRessourceName.GROUP_IMAGE)?.Res?.Value;
         if (StaticCommonProductPresentationUtil.GetImageEnum(groupImageValue, out IImage img))
         {
            GroupImage = img;
         }

         string groupInfoValue = ProductPresentationGroup
            .TextElements?.NamedRessource?.FirstOrDefault(nr => nr.Name == NamedRessourceName.GROUP_INFO_URL)?.Res?.Value;
         // An empty tariff id is passed, so the info text is not tied to any tariff.
         ITextResource groupInfoText = StaticCommonProductPresentationUtil.GetTextResource(CoreApp, groupInfoValue, "");
         if (groupInfoText != null)
         {
            GroupInfo = groupInfoText;
         }
      }

      /// <summary>
      /// Resolved again on every read, so a change in the resources cache shows up the next time
      /// the property is read; GroupId below is the raw title value without lookup.
      /// </summary>
      public string GroupName => StaticCommonProductPresentationUtil.GetString(ProductPresentationGroup.Title.Value, CoreApp.GetService<IResourcesCacheService>(), "");

      public string GroupId => ProductPresentationGroup.Title.Value;

      public ITextResource GroupInfo { get; private set; }

      public IImage GroupImage { get; private set; }

      public string TestAutomationId { get; set; }
   }
}
