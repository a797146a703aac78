/*
 * Represents a selectable category given by an id and a title, with an optional icon and
 * explanation. Setting Title also sets the displayed text and hides the in-progress indicator, so
 * the constructor's Title assignment makes a new instance show its title at once.
 * SetProductParameters copies the icon onto the product parameter and always marks it non-empty.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	public class GattungsParameter : ParameterValueApp
	{
		private string _title;

		public GattungsParameter(string gattungsId, string gattungsTitle)
		{
			Id = gattungsId;

			GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;

			Title = gattungsTitle;
			
			TestAutomationId = UITestAutomation.Ticketing.GattungsParameterTestAutomationId;
        }

		public override string TestAutomationIdListSelection => Id != null ? $"{TestAutomationId}_{Id}" : TestAutomationId;

		public ITextResource Explanation { get; set; }

		public string Id { get; set; }

		public IImage GattungsIcon { get; set; }

		public string Title
		{
			get => _title;
			set
			{
				_title = value;
				// The shown text is stored here rather than computed on read, so it stays whatever
				// Title was assigned last.
				SelectedItemAsString = value;

				ValueAssigningInProgressVisibility = VisibilityState.Gone;
			}
		}

		public override void SetProductParameters(ProductParameterApp productParameter)
		{
			productParameter.Icon = GattungsIcon;
			productParameter.IsEmpty = false;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is GattungsParameter other))
			{
				return false;
			}

			return Equals(other);
		}

		protected bool Equals(GattungsParameter other)
		{
			// Explanation and GattungsIcon are interface-typed, so == compares references: two
			// instances holding distinct but equal-looking icon objects are unequal.
			return base.Equals(other) &&
				   Id == other.Id &&
				   Explanation == other.Explanation &&
				   Title == other.Title &&
				   GattungsIcon == other.GattungsIcon;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (Id != null ? Id.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Explanation != null ? Explanation.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (GattungsIcon != null ? GattungsIcon.GetHashCode() : 0);

				return hashCode;
			}
		}
	}
}
