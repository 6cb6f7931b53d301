namespace Proxy.Mono.IOS.Controller
{
    /// <summary>
    /// A controller that holds a busy spinner and lays it out again when the device has rotated.
    /// </summary>
    public interface ISpinnerHolder
    {
        void ModifyOrientationChange();
    }
}
