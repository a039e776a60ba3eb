/*
 * Part of App that picks a storage value and an AppCenter channel from a production flag, and
 * builds a control template for selectable options. DesencriptarStorageAsync sets
 * _appCenterEnvironment and GP as side effects while returning the chosen storage string.
 * CrearPlantillaOpcion builds a bordered frame whose Checked and Unchecked visual states recolor
 * the border and show or hide an inner dot. Colors come from the app Resources through
 * ObtenerRecurso and ObtenerBrocha, so ContainerColor, GrayColor and GreenColor must be present
 * before the template is applied.
 */
using Prism.Unity;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PelsaTo
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Valores de almacenamiento por ambiente y canal de AppCenter.
        /// </summary>
        private string StorageProd;
        private string StorageDev;
        /// <summary>
        /// Holds dev, the enum's zero value, until DesencriptarStorageAsync runs and overwrites it.
        /// </summary>
        private EnumAppCenter _appCenterEnvironment;
        private string GP;

        /// <summary>
        /// Enum para AppCenter.
        /// </summary>
        private enum EnumAppCenter
        {
            dev,
            prd
        }

        /// <summary>
        /// Completa el parametro para el constructor de la clase <see cref="App"/>.
        /// </summary>
        /// <returns></returns>
        private async Task<string> DesencriptarStorageAsync()
        {
            string ret = string.Empty;
            // One flag drives both the returned storage value and the channel, so they always
            // agree: true gives StorageProd with prd, false gives StorageDev with dev.
            if (Universal.ProduccionStorage)
            {
                ret = StorageProd;
                _appCenterEnvironment = EnumAppCenter.prd;
            }
            else
            {
                ret = StorageDev;
                _appCenterEnvironment = EnumAppCenter.dev;
            }
            GP = "xxx";
            // Awaits a 10 ms delay, and the chosen value is returned only after it.
            await Task.Delay(10);
            return ret;
        }

        /// <summary>
        /// Plantilla de opción con marco y círculo de selección.
        /// </summary>
        /// <returns></returns>
        private ControlTemplate CrearPlantillaOpcion()
        {
            // The factory runs for each control that uses the template, so every control gets its
            // own frame, name scope and state setters.
            return new ControlTemplate(() =>
            {
                var frame = new Frame
                {
                    Padding = new Thickness(0),
                    BackgroundColor = Color.Transparent,
                    BorderColor = (Color)ObtenerRecurso("ContainerColor"),
                    HasShadow = false,
                    HeightRequest = 70,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                var nameScope = new NameScope();
                // Setters with TargetName "check" are resolved through this scope. Without it, the
                // dot could not be found and shown or hidden.
                NameScope.SetNameScope(frame, nameScope);

                // Checked sets no BackgroundColor, so the frame keeps the transparent background
                // from its initializer.
                var checkedState = new VisualState { Name = "Checked" };
                checkedState.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = ObtenerRecurso("GrayColor") });
                // The selection dot shows only on the checked option.
                checkedState.Setters.Add(new Setter { TargetName = "check", Property = VisualElement.IsVisibleProperty, Value = true });

                var uncheckedState = new VisualState { Name = "Unchecked" };
                uncheckedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
                uncheckedState.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = ObtenerRecurso("ContainerColor") });
                uncheckedState.Setters.Add(new Setter { TargetName = "check", Property = VisualElement.IsVisibleProperty, Value = false });

                var checkedStates = new VisualStateGroup { Name = "CheckedStates" };
                checkedStates.States.Add(checkedState);
                checkedStates.States.Add(uncheckedState);

                var groups = new VisualStateGroupList();
                groups.Add(checkedStates);
                VisualStateManager.SetVisualStateGroups(frame, groups);

                var outerCircle = new Xamarin.Forms.Shapes.Ellipse
                {
                    Fill = new SolidColorBrush(Color.White),
                    HeightRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Stroke = ObtenerBrocha("GreenColor"),
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 16
                };

                // The dot is registered under "check" after it is built. That name must match the
                // setters' TargetName exactly.
                var check = new Xamarin.Forms.Shapes.Ellipse
                {
                    StyleId = "check",
                    Fill = ObtenerBrocha("GreenColor"),
                    HeightRequest = 8,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 8
                };
                ((INameScope)nameScope).RegisterName("check", check);

                // An 18x18 cell holds the 16-unit ring with the 8-unit dot centered on top. The
                // cell is pinned to the top-right with a 5-unit right margin.
                var indicator = new Grid
                {
                    Margin = new Thickness(0, 0, 5, 0),
                    HeightRequest = 18,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 18
                };
                indicator.Children.Add(outerCircle);
                indicator.Children.Add(check);

                var content = new Grid { Margin = new Thickness(4) };
                content.Children.Add(indicator);
                // The ContentPresenter shows the control's own content in the same grid cell as
                // the indicator, so both overlap inside the 4-unit margin.
                content.Children.Add(new ContentPresenter());

                frame.Content = content;
                return frame;
            });
        }

        /// <summary>
        /// Obtiene un recurso de la aplicación por su clave.
        /// </summary>
        /// <param name="clave"></param>
        /// <returns></returns>
        private object ObtenerRecurso(string clave)
        {
            // Reads only this App's Resources dictionary, and a missing key is not handled here.
            return Resources[clave];
        }

        /// <summary>
        /// Obtiene un recurso de la aplicación como brocha.
        /// </summary>
        /// <param name="clave"></param>
        /// <returns></returns>
        private Brush ObtenerBrocha(string clave)
        {
            object valor = ObtenerRecurso(clave);
            // A Color resource is wrapped in a new SolidColorBrush, and a Brush is returned as is.
            // Any other type fails the cast with InvalidCastException.
            return valor is Color color ? new SolidColorBrush(color) : (Brush)valor;
        }
    }
}
