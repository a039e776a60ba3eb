// Stand-in for Prism.Forms (not served here): only the members PelsaTo uses.
namespace Prism.AppModel
{
    /// <summary>
    /// Told when its page (or the page it is the binding context of) appears or disappears.
    /// </summary>
    public interface IPageLifecycleAware
    {
        void OnAppearing();

        void OnDisappearing();
    }
}
