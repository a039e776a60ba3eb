/*
 * Builds the visual tree for one trip row in code: a five-column grid holding an image, a trip
 * caption, an editable load size and a units group, followed by a BoxView. Texts and visibility
 * bind to the row's BindingContext through Index, LoadSize and ShowPayExtra. Fonts, colours and
 * styles are dynamic resources, so theme changes reach rows that already exist.
 */
using FFImageLoading.Svg.Forms;
using LibraryShared.Classes.Extensions;
using LibraryShared.Views.CustomVIews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
	public partial class ConfirmOrderPage : ContentPage
	{
		private sealed partial class TripTemplate
		{
			/// <summary>
			/// Each call creates new, unshared controls and returns the root StackLayout typed as
			/// object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var root = new StackLayout();

				// Column 0 is fixed at 20 units for the image, and the Star column 2 takes the
				// width left over, so the entry stretches.
				var grid = new Grid
				{
					Padding = new Thickness(0, 3),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(20) },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto }
					}
				};

				// Calling the markup extension directly, with a null service provider, resolves
				// the image outside XAML. With no column set, it stays in column 0.
				var mixerImage = new SvgCachedImage
				{
					Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "Shared.mixer" }).ProvideValue(null)
				};
				grid.Children.Add(mixerImage);

				var tripLabel = new Label();
				Grid.SetColumn(tripLabel, 1);
				tripLabel.SetDynamicResource(Label.FontSizeProperty, "Description");
				tripLabel.SetDynamicResource(VisualElement.StyleProperty, "DescriptionTitleStyle");
				// For example, an Index of 2 displays "Viaje 2".
				tripLabel.SetBinding(Label.TextProperty, new Binding("Index", stringFormat: "Viaje {0}"));
				grid.Children.Add(tripLabel);

				// MaxLength limits typing to 7 characters. Entry.Text binds two-way by default, so
				// edits are written back to LoadSize.
				var loadSizeEntry = new CustomEntryView { MaxLength = 7 };
				Grid.SetColumn(loadSizeEntry, 2);
				loadSizeEntry.SetDynamicResource(Entry.FontSizeProperty, "Small");
				loadSizeEntry.SetBinding(Entry.TextProperty, "LoadSize");
				loadSizeEntry.SetDynamicResource(Entry.TextColorProperty, "GrayColor");
				grid.Children.Add(loadSizeEntry);

				var unitsLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 5
				};
				// The unit label and the optional icon sit side by side in column 3, 5 units
				// apart.
				Grid.SetColumn(unitsLayout, 3);

				var unitLabel = new Label();
				unitLabel.SetDynamicResource(Label.FontSizeProperty, "Description");
				unitLabel.SetDynamicResource(VisualElement.StyleProperty, "DescriptionStyle");
				unitLabel.Text = "M³";
				unitsLayout.Children.Add(unitLabel);

				// Hidden unless the trip's ShowPayExtra is true; the glyph only renders correctly
				// with the icon font set by the MirelorIcon style.
				var payExtraIcon = new Label();
				payExtraIcon.SetDynamicResource(Label.FontSizeProperty, "Title");
				payExtraIcon.HorizontalTextAlignment = TextAlignment.Center;
				payExtraIcon.SetBinding(VisualElement.IsVisibleProperty, "ShowPayExtra");
				payExtraIcon.SetDynamicResource(VisualElement.StyleProperty, "MirelorIcon");
				payExtraIcon.Text = "\uE900";
				payExtraIcon.SetDynamicResource(Label.TextColorProperty, "OrangeColor");
				payExtraIcon.VerticalTextAlignment = TextAlignment.Center;
				unitsLayout.Children.Add(payExtraIcon);

				grid.Children.Add(unitsLayout);

				root.Children.Add(grid);
				// A default-sized BoxView is placed below the grid within the row.
				root.Children.Add(new BoxView());
				return root;
			}
		}
	}
}
